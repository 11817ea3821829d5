/*
 * Reads values out of JSON by dotted paths with array indexes, counts the items of an array at a
 * path, builds such paths for rows of an array, and lists the distinct {{...}} placeholder keys in
 * a template text. Every JSON call parses the text again and disposes the document before it
 * returns.
 */
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Welletec.Plm.AppServer.Report.Infrastucture
{
    public class JsonFileReader
    {
        public string? GetValueByPath(string json, string path)
        {
            using var doc = JsonDocument.Parse(json);
            var currentElement = doc.RootElement;
            // Tokens are property names or bracketed indexes, so "items[2].name" splits into
            // "items", "[2]" and "name".
            var pathParts = Regex.Matches(path, @"[^.\[\]]+|\[\d+\]").Select(x => x.Value).ToArray();

            foreach (var part in pathParts)
            {
                if (Regex.IsMatch(part, @"^\[\d+\]$"))
                {
                    var index = int.Parse(part.Trim('[', ']'));
                    if (currentElement.ValueKind == JsonValueKind.Array && index < currentElement.GetArrayLength())
                    {
                        currentElement = currentElement[index];
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (currentElement.ValueKind == JsonValueKind.Object && currentElement.TryGetProperty(part, out var property))
                {
                    currentElement = property;
                }
                else
                {
                    return null;
                }
            }

            // Strings come back without quotes, while objects and arrays come back as their JSON
            // text.
            return currentElement.ToString();
        }

        public int GetJsonArrayLength(string json, string path)
        {
            if (string.IsNullOrWhiteSpace(json))
                return 0;

            using var doc = JsonDocument.Parse(json);
            var element = doc.RootElement;

            // The path "this" means the root itself. Other paths are dot-separated names with no
            // indexes, and any missing step or a non-array end gives 0.
            if (path == "this")
            {
                return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0;
            }

            var parts = path.Split('.');
            foreach (var part in parts)
            {
                if (element.ValueKind != JsonValueKind.Object || !element.TryGetProperty(part, out element))
                    return 0;
            }

            return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0;
        }

        public string BuildJsonPath(string placeholder, string arrayPath, int? arrayIndex)
        {
			// For example, ("name", "items", 0) gives "items[0].name", and ("name", "this", 2)
			// gives "[2].name", which GetValueByPath resolves against a root array.
			var path = arrayPath != "this" ? arrayPath : string.Empty;
			if (string.IsNullOrEmpty(arrayPath) || arrayIndex == null)
                return placeholder;

            return $"{path}[{arrayIndex.Value}].{placeholder}";
        }
    }
    public static class PlaceholderExtractor
	{
		public static string[] ExtractPlaceholderKeysFromTemplate(string inputText)
		{
			if (string.IsNullOrWhiteSpace(inputText))
			{
				return [];
			}

			const string pattern = @"\{\{(.*?)\}\}";

			var matches = Regex.Matches(inputText, pattern);

			// Keys are trimmed before duplicates are removed, so "{{ a }}" and "{{a}}" give the
			// single key "a".
			return [.. matches.Cast<Match>()
				.Where(match => match.Success)
				.Select(match => match.Groups[1].Value.Trim())
				.Distinct()];
		}
	}
}
