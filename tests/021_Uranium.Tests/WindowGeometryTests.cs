using App.Logging;
using System;
using System.Drawing;
using System.Reflection;
using Xunit;

// Against the fixture user32.c: a window from (150, 200) to (270, 280).
public class WindowGeometryTests
{
  [Fact]
  public void WindowSize()
  {
    var size = typeof(AzureBlobCloud).Assembly.GetType("WindowGeometry").GetMethod("GetWindowSize", BindingFlags.Static | BindingFlags.NonPublic);
    Assert.Equal(new Size(120, 80), size.Invoke(null, new object[] { new IntPtr(1) }));
  }
}
