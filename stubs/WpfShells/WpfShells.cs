// Stand-in for WPF under Mono (which has no WPF): copies WPF's reference assemblies with their
// ReferenceAssemblyAttribute removed into an output folder. Mono then loads classes that hold
// WPF-typed fields (Manager holds a Window1), and their non-WPF code runs; every WPF member
// still throws, so WPF itself does not run.
// Usage: WpfShells <folder of the reference assemblies> <output folder> <assembly name>...
using System;
using System.IO;
using System.Linq;
using Mono.Cecil;

static class WpfShells
{
    static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.Error.WriteLine("Usage: WpfShells <reference folder> <output folder> <assembly name>...");
            return 1;
        }
        DefaultAssemblyResolver resolver = new DefaultAssemblyResolver();
        resolver.AddSearchDirectory(args[0]);
        foreach (string name in args.Skip(2))
        {
            string source = Path.Combine(args[0], name + ".dll");
            string target = Path.Combine(args[1], name + ".dll");
            if (File.Exists(target) && File.GetLastWriteTimeUtc(target) >= File.GetLastWriteTimeUtc(source))
                continue;
            using (AssemblyDefinition assembly = AssemblyDefinition.ReadAssembly(source, new ReaderParameters { AssemblyResolver = resolver }))
            {
                foreach (CustomAttribute attribute in assembly.CustomAttributes.Where(a => a.AttributeType.FullName == "System.Runtime.CompilerServices.ReferenceAssemblyAttribute").ToList())
                    assembly.CustomAttributes.Remove(attribute);
                assembly.Write(target);
            }
        }
        return 0;
    }
}
