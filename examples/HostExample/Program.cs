// The host program's part, for each COM component and library: one file per component, a class
// named <first argument>Example with a static Run(string[] args).
using System;
using System.Linq;

namespace HostExample
{
    static class Program
    {
        static int Main(string[] args)
        {
            var type = args.Length == 0 ? null : typeof(Program).Assembly.GetTypes()
                .FirstOrDefault(t => t.Name.Equals(args[0] + "Example", StringComparison.OrdinalIgnoreCase));
            if (type == null)
            {
                var names = typeof(Program).Assembly.GetTypes().Where(t => t.Name.EndsWith("Example"))
                    .Select(t => t.Name.Substring(0, t.Name.Length - 7).ToLowerInvariant());
                Console.Error.WriteLine("usage: HostExample <" + string.Join("|", names) + "> [arguments]");
                return 2;
            }
            return (int)type.GetMethod("Run").Invoke(null, new object[] { args.Skip(1).ToArray() });
        }
    }
}
