/*
 * Holds the serial number for the session; it starts empty until SetSerial is called.
 */
namespace OCRClient.Application.Common
{
    public class SerialContext : ISerialContext
    {
        public string SerialNumber { get; private set; } = "";

        public void SetSerial(string serial)
        {
            SerialNumber = serial ?? "";
        }
    }
}
