/*
 * Single-call exchange: an opcode, input value and buffer go in, and an output buffer and value
 * come back.
 */
using System;

namespace Jalderia.Common
{
    public interface IJalderiaRemotingIo
    {
        int DoInOut(JalderiaTransportOpCode opCode, UInt64 inParam, byte[] inBuf, out byte[] outBuf, int outSize, out int outParam);
    }
}
