/*
 * Attaches to each data object a sequence number taken from a static counter that all instances
 * share, along with a settable AIB reference.
 */
using Rebex.Threading;

namespace Rebex.Net
{
  internal class PIB
  {
    private AIB m_context;
    private readonly object m_data;
    private int m_sequence;
    private static int s_last_sequence;

    public PIB (object data)
    {
      // Interlocked.Increment gives constructors running at the same time different numbers, and
      // the first instance gets 1; E's setter can replace the number later.
      m_sequence = System.Threading.Interlocked.Increment (ref s_last_sequence);
      m_data = data;
    }

    public int E
    {
      get { return m_sequence; }
      set { m_sequence = value; }
    }

    public object H
    {
      get { return m_data; }
    }

    public AIB I
    {
      get { return m_context; }
      set { m_context = value; }
    }
  }
}
