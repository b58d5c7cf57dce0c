/*
 * Reads values from an INI file through kernel32's GetPrivateProfileString, as the code's other INI
 * readers do (under Mono the Windows API stand-in in stubs/ serves kernel32).
 */
namespace Evnevo.VCAM.Env {
  using System.Runtime.InteropServices;
  using System.Text;

  internal class IniFile {
    [DllImport("kernel32", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode)]
    private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

    public IniFile(string filePath) {
      FilePath = filePath;
    }

    public string FilePath { get; private set; }

    public string GetValueString(string section, string key) {
      var sb = new StringBuilder(1024);
      GetPrivateProfileString(section, key, string.Empty, sb, sb.Capacity, FilePath);
      return sb.ToString();
    }

    public int GetValueInt(string section, string key) {
      int value;
      return int.TryParse(GetValueString(section, key), out value) ? value : 0;
    }
  }
}
