/*
 * Names the steps a bootloader run reports and the outcomes it can end in. It also declares the
 * handler signatures for its events: text messages, percentage progress, byte counts during an
 * upload, and the completion of each step.
 */
namespace PH.Bootloader.RS485
{
    public enum ProcedureType
    {
        CheckDevice,
        UploadCheckDevice,
        ParseImage,
        EraseFlash,
        Upload
    }

    public enum BootloadResult
    {
        SerialPortReady,
        SerialPortNotReady,
        DetectDevice,
        DetectNothing,
        DetectFailed,
        FlashErased,
        EraseFlashFailed,
        MemoryAllocationReady,
        MemoryAllocationFailed,
        ImageFileReady,
        ImageFileNotExist,
        ImageFileNotAppCode,
        ImageFileNotMatch,
        Uploaded,
        UploadFailed
    }

    public delegate void MessageShownEventHandler(object sender, string message);

    public delegate void ProcedureProgressChangedEventHandler(object sender, ProcedureType procType, int progressPercentage);

    /// <summary>
    /// In RS485Bootloader, current and total count bytes of whole write blocks, so padding 0xFF
    /// bytes inside a sent block are included.
    /// </summary>
    public delegate void UploadInformationChangedEventHandler(object sender, long current, long total);

    /// <summary>
    /// One procedure can raise this more than once, for example ParseImage with
    /// MemoryAllocationReady before its final result.
    /// </summary>
    public delegate void ProcedureCompletedEventHandler(object sender, ProcedureType procType, BootloadResult result);
}
