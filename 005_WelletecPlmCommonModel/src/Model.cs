/*
 * Owns a flat list of objects in creation order plus model-level attributes; each MObject
 * constructor adds itself through AddObject.
 */
namespace Welletec.Plm.CommonModel
{
    public class Model
    {
        private List<MObject> _objects = new List<MObject>();
        public IReadOnlyList<MObject> Objects => _objects;

        internal void AddObject(MObject obj)
        {
            _objects.Add(obj);
        }

        public PropertyCollection Properties { get; } = new PropertyCollection();

        public void Clear()
        {
            _objects.Clear();
            Properties.Clear();
        }
    }
}
