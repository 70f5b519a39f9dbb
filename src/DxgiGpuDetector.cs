/*
 * Probes DXGI adapter 0, opens a Direct3D 11 device with video support on it, and asks its video
 * device whether three decoder profiles output NV12. The adapter's vendor ID picks a vendor name,
 * which then sets the cuvid and QuickSync flags and the recommended decoder.
 */
using Vortice.Direct3D;
using Vortice.Direct3D11;
using Vortice.DXGI;

/// <summary>
/// Reads the first GPU and the video formats it decodes.
/// </summary>
internal static class DxgiGpuDetector
{
    public static Program.ProbeOutput? Detect()
    {
        using IDXGIFactory1 factory = DXGI.CreateDXGIFactory1<IDXGIFactory1>();
        factory.EnumAdapters1(0, out IDXGIAdapter1? adapter);
        // Software adapters come last: a software adapter 0 means no hardware one.
        if (adapter?.Description1 is not AdapterDescription1 desc || desc.Flags.HasFlag(AdapterFlags.Software))
        {
            return null;
        }

        // If device comes back null, video is null too, so every Decodes call gives false, dxva is
        // false and recommended is software unless the vendor is NVIDIA or Intel.
        D3D11.D3D11CreateDevice(adapter, DriverType.Unknown, DeviceCreationFlags.VideoSupport, null, out ID3D11Device? device);
        using ID3D11VideoDevice? video = device?.QueryInterfaceOrNull<ID3D11VideoDevice>();
        // Comparing with true turns a null video device into false.
        bool Decodes(string profile) => video?.CheckVideoDecoderFormat(new(profile), Format.NV12) == true;
        string vendor = desc.VendorId switch { 0x10DE => "NVIDIA", 0x1002 => "AMD", 0x8086 => "Intel", _ => "Unknown" };
        return new()
        {
            success = true,
            gpu = desc.Description,
            vendor = vendor,
            h264 = Decodes("1b81be68-a0c7-11d3-b984-00c04f2e73c5"),
            hevc = Decodes("5b11d51b-2f4c-4452-bcc3-09f2a1160cc0"),
            av1 = Decodes("b8be4ccb-cf53-46ba-8d59-d6b8a6da5d2a"),
            dxva = video is not null,
            cuvidPossible = vendor == "NVIDIA",
            quickSyncPossible = vendor == "Intel",
            recommended = vendor switch { "NVIDIA" => "cuvid", "Intel" => "qsv", _ => video is null ? "software" : "dxva" },
        };
    }
}
