using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

// The game's plain data tables, read from the Data folder beside the program (enums by name).
public static class DataFile
{
	public static T Load<T>(string name)
	{
		JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		options.Converters.Add(new JsonStringEnumConverter());
		return JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", name)), options);
	}
}
