/*
 * Keeps a serial number string, read through SerialNumber and replaced through SetSerial.
 */
namespace OCRClient.Application.Common
{
    public interface ISerialContext
    {
        string SerialNumber { get; }
        void SetSerial(string serial);
    }
}
