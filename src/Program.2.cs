using System.Text.Json.Serialization;

[JsonSerializable(typeof(Program.ProbeOutput))]
[JsonSerializable(typeof(Program.ErrorOutput))]
[JsonSourceGenerationOptions(WriteIndented = true)]
internal partial class PrettyProbeJsonContext : JsonSerializerContext;
