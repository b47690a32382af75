/*
 * Declares the attribute type that C# uses to mark extension methods.
 */
namespace System.Runtime.CompilerServices
{
  using System;

  public class ExtensionAttribute : Attribute
  {
    public ExtensionAttribute()
    {
    }
  }
}
