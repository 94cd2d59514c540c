/*
 * Describes a referenced assembly by name, version and public key token, and produces its
 * strong-name text.
 */
using System;

namespace Lanlafen.ProjectTool.Model
{
  public class Component
  {
    private const string FullNameFormat = "{0}, Version={1}, Culture=neutral, PublicKeyToken={2}, processorArchitecture=MSIL";

    private string fullName;

    public string Name { get; set; }

    public Version Version { get; set; }

    public string PublicKeyToken { get; set; }

    public string FullName {
      get
      {
        if (!string.IsNullOrEmpty(fullName))
          return fullName;
        else
          fullName = string.Format(FullNameFormat, Name, Version, PublicKeyToken);
        return fullName;
      }
      set
      {
        fullName = value;
      }
    }

    public Component(string name)
    {
      Name = name;
    }
  }
}
