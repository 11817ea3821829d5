/*
 * Fills {{key}} placeholders in a Word document with values looked up in a JSON string. Each
 * placeholder key is trimmed down to a path, resolved through JsonFileReader, and its value either
 * goes to DocxImageProcessor when it is a base64 image or is written into the paragraph's text.
 * Text replacement rebuilds the paragraph's runs, because a placeholder can be split across
 * several runs.
 */
using Welletec.Plm.AppServer.GlobalReportService.Services;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Text.Json;
using Welletec.Plm.AppServer.GlobalReportService.Infrastucture;
using Welletec.Plm.AppServer.Report.Infrastucture;

namespace Welletec.Plm.AppServer.Report.Services;

public class DocxParagraphProcessor
{

	private readonly DocxImageProcessor _docxImageProcessor;
	private readonly JsonFileReader _jsonFileReader;

	public DocxParagraphProcessor(DocxImageProcessor docxImageProcessor, JsonFileReader jsonFileReader)
	{
		_docxImageProcessor = docxImageProcessor;
		_jsonFileReader = jsonFileReader;
	}
	public void ReplacePlaceholdersInDocumentParagraphs(WordprocessingDocument doc, string jsonData)
	{
		
		var body = doc.MainDocumentPart.Document.Body;
		if (body is null)
		{
			return;
		}
		

		// Paragraphs inside tables are skipped here, and the list is copied first because
		// replacement changes the tree being enumerated.
		var paragraphs = body.Descendants<Paragraph>().Where(p => !p.Ancestors<Table>().Any()).ToList();
		foreach (var paragraph in paragraphs)
		{
			ReplacePlaceholdersFromJson(doc, paragraph, jsonData);
		}
	}

	/// <summary>
	/// When given, arrayPath and itemIndex let a key resolve relative to one array item; a null or
	/// empty value leaves the placeholder untouched.
	/// </summary>
	public void ReplacePlaceholdersFromJson(WordprocessingDocument doc, Paragraph paragraph, string jsonData, string arrayPath = null, int? itemIndex = null)
	{
		var placeholders = PlaceholderExtractor.ExtractPlaceholderKeysFromTemplate(paragraph.InnerText);
		foreach (var placeholder in placeholders)
		{
			string valueName = ExtractPlaceholderPath(placeholder);
			var valuePath = _jsonFileReader.BuildJsonPath(valueName, arrayPath, itemIndex);
			var newValue = _jsonFileReader.GetValueByPath(jsonData, valuePath);
			if (!string.IsNullOrEmpty(newValue)) // Добавляем проверку на null/empty перед заменой
			{
				if (_docxImageProcessor.IsBase64Image(newValue))
				{
					_docxImageProcessor.ReplaceImagePlaceholder(doc, paragraph, newValue, placeholder);
				}
				else
				{
					ReplaceTextPlaceholder(paragraph, placeholder, newValue);
				}
			}
		}
	}

	public string ExtractPlaceholderPath(string placeholder)
	{
		// Если плейсхолдер пустой, возвращаем пустую строку
		if (string.IsNullOrEmpty(placeholder))
			return string.Empty;

		// Убираем пробелы и обрабатываем случай с двумя фигурными скобками в начале и конце
		var result = placeholder.Trim();
		if (result.StartsWith("{{") && result.EndsWith("}}"))
		{
			// For example, "{{ a.b ; x }}" becomes "a.b ; x" here and "a.b" after the split, while
			// "{{}}" returns empty.
			result = result.Substring(2, result.Length - 4).Trim();
		}

		// Если после удаления скобок строка пустая, возвращаем пустую строку
		if (string.IsNullOrEmpty(result))
			return string.Empty;

		// Разделяем по символу ';' и берем первую часть, убирая пробелы
		var parts = result.Split(';', StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
			return string.Empty;

		return parts[0].Trim();
	}

	private void ReplaceTextPlaceholder(Paragraph paragraph, string placeholderName, string replacementValue)
	{
		List<Run> runs = new List<Run>();
		string text = String.Empty;
		Run lastRun = null;

		// The doubled braces in the interpolated string produce literal braces, so "name" becomes
		// "{{name}}".
		string newPlaceholderName = $"{{{{{placeholderName}}}}}";

		foreach (var run in paragraph.Descendants<Run>())
		{
			lastRun = run;
			foreach (var textElement in run.Descendants<Text>())
			{
				// Text is buffered from the first element containing "{" until the buffer holds
				// both "{{" and "}}": runs "Hi {{", "na", "me}}" become a single run "Hi X",
				// formatted like the run that closed it.
				if (!String.IsNullOrEmpty(text) || textElement.InnerText.Contains("{"))
				{
					text += textElement.InnerText;

					if (text.Contains("{{") && text.Contains("}}"))
					{
						// Заменяем только если найден плейсхолдер
						var textReplaced = text.Contains(newPlaceholderName)
							? text.Replace(newPlaceholderName, replacementValue)
							: text;
						var newRun = CreateFormattedRun(run, textReplaced);
						runs.Add(newRun);

						text = String.Empty;
					}
				}
				else
				{
					var newRun = CreateFormattedRun(run, textElement.InnerText);
					runs.Add(newRun);
				}
			}
		}

		// An unclosed buffer is still written out, using the last run's formatting.
		if (!String.IsNullOrEmpty(text) && lastRun != null)
		{
			runs.Add(CreateFormattedRun(lastRun, text));
		}

		// All runs are removed and the new ones appended at the end; only Text content and run
		// properties carry over.
		foreach (var oldRun in paragraph.Descendants<Run>().ToList())
		{
			oldRun.Remove();
		}

		foreach (Run run in runs)
		{
			paragraph.AppendChild(run);
		}
	}

	private Run CreateFormattedRun(Run sourceRun, string textContent)
	{
		var runProperties = sourceRun.RunProperties?.Clone() as RunProperties;
		var newRun = new Run(runProperties!);
		var textElement = new Text(textContent)
		{
			Space = SpaceProcessingModeValues.Preserve
		};

		newRun.Append(textElement);
		return newRun;
	}
}
