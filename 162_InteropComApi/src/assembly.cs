[assembly: System.Reflection.AssemblyVersionAttribute("10.3.1.0")]
