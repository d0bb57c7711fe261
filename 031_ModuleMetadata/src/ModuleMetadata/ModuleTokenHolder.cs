/*
 * Keeps the assembly's manifest module in a static field, filled on first use of the class after
 * Host.WE8852nD6h and then Bootstrapper.Initialize have run.
 */
using Engine;
using App.Startup;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace ModuleMetadata
{
  internal class ModuleTokenHolder
  {
    internal static Module ManifestModule;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static ModuleTokenHolder()
    {
      Host.WE8852nD6h();
      Bootstrapper.Initialize();
      ModuleTokenHolder.ManifestModule = typeof (ModuleTokenHolder).Assembly.ManifestModule;
    }
  }
}
