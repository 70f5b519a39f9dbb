/*
 * Runs the GPU probe from DxgiGpuDetector.Detect and prints one line of compact JSON to standard
 * output. It returns exit code 0 with the probe result, or 1 with an error object when detection
 * returns null. Source-generated contexts do the serialization, so each output type must be listed
 * in their JsonSerializable attributes.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

[JsonSerializable(typeof(Program.ProbeOutput))]
[JsonSerializable(typeof(Program.ErrorOutput))]
[JsonSourceGenerationOptions(WriteIndented = false)]
internal partial class ProbeJsonContext : JsonSerializerContext;

[JsonSerializable(typeof(Program.ProbeOutput))]
[JsonSerializable(typeof(Program.ErrorOutput))]
[JsonSourceGenerationOptions(WriteIndented = true)]
internal partial class PrettyProbeJsonContext : JsonSerializerContext;

internal static class Program
{
    private static int Main()
    {
        ProbeOutput? result = DxgiGpuDetector.Detect();
        // A null result is the only failure signal checked here, and it sends the run to the error
        // branch.
        if (result is null)
        {
            ErrorOutput err = new() { success = false, error = "DXGI hardware adapter enumeration failed" };
            Console.WriteLine(JsonSerializer.Serialize(err, ProbeJsonContext.Default.ErrorOutput));
            return 1;
        }

        Console.WriteLine(JsonSerializer.Serialize(result, ProbeJsonContext.Default.ProbeOutput));
        return 0;
    }

    #region JSON output classes

    /// <summary>
    /// No naming policy is set, so the lowercase property names appear in the JSON exactly as
    /// declared.
    /// </summary>
    internal sealed class ProbeOutput
    {
        public bool success { get; set; }
        public string gpu { get; set; } = null!;
        public string vendor { get; set; } = null!;
        public bool h264 { get; set; }
        public bool hevc { get; set; }
        public bool av1 { get; set; }
        public bool dxva { get; set; }
        public bool cuvidPossible { get; set; }
        public bool quickSyncPossible { get; set; }
        public string recommended { get; set; } = null!;
    }

    internal sealed class ErrorOutput
    {
        public bool success { get; set; }
        public string? error { get; set; }
    }

    #endregion
}
