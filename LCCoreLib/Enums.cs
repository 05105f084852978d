/*
 * Defines the values passed between the native engine and .NET code: what caused a capture action,
 * which error occurred, and which configuration areas a change touched.
 */
namespace LCCoreLib
{
    /// <summary>
    /// Each nonzero member is a separate bit, so values can be OR-ed together; TimerTrigger |
    /// MotionTrigger gives 3, and NoTrigger (0) has no bit set.
    /// </summary>
    public enum ActionTrigger
    {
        NoTrigger = 0,
        TimerTrigger = 1,
        MotionTrigger = 2,
        ManualTrigger = 4
    }

    /// <summary>
    /// Codes are grouped by hex range: 0x1000 program, 0x2000 stream, 0x3000 HTTP, 0x4000 capture
    /// actions, 0x5000 reconnect.
    /// </summary>
    public enum ErrorCode
    {
        NoError = 0x00000000,
        ProgramError = 0x00001000,
        StreamErrorStopped = 0x00002000,
        OpenHttpSessionFailed = 0x00003000,
        OpenHttpConnectionFailed = 0x00003001,
        SendHttpRequestFailed = 0x00003002,
        RecvHttpResponseFailed = 0x00003003,
        HttpStatusError = 0x00003004,
        /// <summary>
        /// Within 0x4000 the third hex digit picks the action kind: 0x40xx recording, 0x41xx disk
        /// snapshot, 0x42xx FTP snapshot, 0x43xx mail, 0x44xx external.
        /// </summary>
        CaptureActionRecErrorLoadSoundFailed = 0x00004000,
        CaptureActionRecErrorInvalidArgument = 0x00004010,
        CaptureActionRecErrorCreateDirectoryFailed = 0x00004011,
        CaptureActionRecErrorStartRecFailed = 0x00004012,
        CaptureActionRecErrorLimitOfDiskFreeSpace = 0x00004013,
        CaptureActionSnapHDDErrorInvalidArgument = 0x00004100,
        CaptureActionSnapHDDErrorCreateDirectoryFailed = 0x00004101,
        CaptureActionSnapHDDErrorEditImageFailed = 0x00004102,
        CaptureActionSnapHDDErrorSaveImageFailed = 0x00004103,
        CaptureActionSnapFTPErrorOpenInternetFailed = 0x00004200,
        CaptureActionSnapFTPErrorCreateTempFileFailed = 0x00004201,
        CaptureActionSnapFTPErrorLoginFailed = 0x00004202,
        CaptureActionSnapFTPErrorChangeDirectoryFailed = 0x00004203,
        CaptureActionSnapFTPErrorCreateDirectoryFailed = 0x00004204,
        CaptureActionSnapFTPErrorUploadFailed = 0x00004205,
        CaptureActionSnapFTPErrorEditImageFailed = 0x00004206,
        CaptureActionMailErrorConnectServerFailed = 0x00004300,
        CaptureActionMailErrorSendCommandFailed = 0x00004301,
        CaptureActionMailErrorAuthenticateFailed = 0x00004302,
        CaptureActionMailErrorEditImageFailed = 0x00004303,
        CaptureActionExtErrorInvalidArgument = 0x00004400,
        CaptureActionExtErrorExecuteFailed = 0x00004401,
        AutoReconnectFailedRecording = 0x00005000
    }

    /// <summary>
    /// Members are distinct bits from 1 to 0x40, so one value can name several areas; DeviceConfig
    /// | MotionConfig is 9, and (value &amp; TimerConfig) != 0 tests a single area.
    /// </summary>
    public enum ConfigType
    {
        NoConfig = 0,
        DeviceConfig = 1,
        RecordingConfig = 2,
        TimerConfig = 4,
        MotionConfig = 8,
        ManualConfig = 0x10,
        BroadcastConfig = 0x20,
        DeviceConnectionConfig = 0x40
    }
}
