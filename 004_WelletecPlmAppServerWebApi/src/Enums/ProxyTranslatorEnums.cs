namespace Welletec.Plm.AppServer.WebApi.Enums
{
	/// <summary>
	/// Directions start at 1, so zero names no direction. Languages start at 0 with VisualBasic.
	/// </summary>
	public enum ProxyTranslatorDirectionTypes
	{
		// Входной (AppServerObject -> Интерфейсное представление файла)
		Input = 1,
		
		// Выходной (Файл -> AppServerObject)
		Output = 2,
		
		// Универсальный (Интерфейсное представление файла -> Файл)
		Universal = 3
	}

	public enum ProxyTranslatorLanguageTypes
	{
		VisualBasic = 0,
		JavaScript = 1,
		Python = 2,
		Dll = 3
	}
}
