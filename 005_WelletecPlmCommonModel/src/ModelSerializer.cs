/*
 * Public entry points that turn a Model into the binary layout and back through ModelWriter and
 * ModelReader. Disposing the wrapper also disposes its BinaryReader or BinaryWriter, which closes
 * the stream that was passed in.
 */
namespace Welletec.Plm.CommonModel
{
    public static class ModelSerializer
    {

        #region Deserialize

        public static Model Deserialize(byte[] bytes)
        {
            using (MemoryStream strm = new MemoryStream(bytes))
            {
                return Deserialize(strm);
            }
        }

        public static Model Deserialize(Stream strm)
        {
            using (ModelReader reader = new ModelReader(strm))
            {
                return reader.Read();
            }
        }
        #endregion

        #region Serialize

        public static void Serialize(Stream strm, Model model)
        {
            using (ModelWriter writer = new ModelWriter(strm))
            {
                writer.Write(model);
            }
        }

        public static byte[] Serialize(Model model)
        {
            using (var strm = new MemoryStream())
            {
                Serialize(strm, model);
                // MemoryStream.ToArray still works after the writer's disposal has closed the
                // stream.
                return strm.ToArray();
            }
        }
        #endregion
    }
}
