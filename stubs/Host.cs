// Stand-in for iikoFront, the host program: creates the IFrontPlugin of the assembly named on the
// command line and disposes it after a line on standard input. It grants no licence.
using System;
using System.Linq;
using System.Reflection;
using Resto.Front.Api;

namespace Resto.Front.Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var pluginType = Assembly.LoadFrom(args[0]).GetTypes()
                .Single(t => typeof(IFrontPlugin).IsAssignableFrom(t) && !t.IsAbstract);

            using ((IFrontPlugin) Activator.CreateInstance(pluginType))
            {
                Console.ReadLine();
            }
        }
    }
}
