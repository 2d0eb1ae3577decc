using System.Reflection;

[assembly: AssemblyTitle("Dynamic DNS Client")]
[assembly: AssemblyProduct("Dynamic DNS Client .NET Edition")]
[assembly: AssemblyVersion("1.0.0.0")]
