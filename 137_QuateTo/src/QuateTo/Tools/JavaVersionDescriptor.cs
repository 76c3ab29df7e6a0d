/*
 * Holds a detected Java version with its home directory and runtime library path, fixed at
 * construction by code in the same assembly.
 */
namespace QuateTo.Tools
{
  public class JavaVersionDescriptor
  {
    private string path;
    private string jvm;
    private JavaVersion version;

    internal JavaVersionDescriptor(JavaVersion _version, string _path, string _jvm)
    {
      version = _version;
      path = _path;
      jvm = _jvm;
    }

    public JavaVersion Version
    {
      get { return version; }
    }

    public string Path
    {
      get { return path; }
    }

    public string JVMLibraryPath
    {
      get { return jvm; }
    }
  }
}
