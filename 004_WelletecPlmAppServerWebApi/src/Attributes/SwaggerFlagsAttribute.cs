namespace Welletec.Plm.AppServer.WebApi.Attributes
{
    /// <summary>
    /// Names the [Flags] enum whose bits an integer parameter carries; SwaggerFlagsSchemaFilter lists them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class SwaggerFlagsAttribute : Attribute
    {
        public Type EnumType { get; }

        public SwaggerFlagsAttribute(Type enumType)
        {
            EnumType = enumType;
        }
    }
}
