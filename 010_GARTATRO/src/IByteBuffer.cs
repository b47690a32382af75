/*
 * Declares a disposable byte accessor that reads and writes by index, and a plain pair of
 * integers.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.Win32.SafeHandles;

internal interface IByteBuffer : IDisposable
{
  void GetByte(int index, out byte value);
  void SetByte(int index, ref byte value);
}

internal struct IntPair
{
  public int First;
  public int Second;
}
