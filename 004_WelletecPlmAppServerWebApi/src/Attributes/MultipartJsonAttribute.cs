using System.Text.Json;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Welletec.Plm.AppServer.WebApi.Attributes
{
    /// <summary>
    /// A property of a multipart form model that arrives as one form field holding JSON.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class MultipartJsonAttribute : ModelBinderAttribute
    {
        public MultipartJsonAttribute() : base(typeof(MultipartJsonModelBinder))
        {
            BindingSource = BindingSource.Form;
        }
    }

    /// <summary>
    /// Reads the form field named as the model and deserializes it (property names case-insensitive).
    /// </summary>
    public sealed class MultipartJsonModelBinder : IModelBinder
    {
        private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web);

        public Task BindModelAsync(ModelBindingContext bindingContext)
        {
            var value = bindingContext.ValueProvider.GetValue(bindingContext.ModelName).FirstValue;
            if (string.IsNullOrEmpty(value))
                return Task.CompletedTask;
            try
            {
                bindingContext.Result = ModelBindingResult.Success(JsonSerializer.Deserialize(value, bindingContext.ModelType, Options));
            }
            catch (JsonException e)
            {
                bindingContext.ModelState.TryAddModelError(bindingContext.ModelName, e.Message);
            }
            return Task.CompletedTask;
        }
    }
}
