namespace Jalderia.Common
{
    // Callback fired when data stream opened for writing is closing.
    public delegate void JalderiaDataStreamCloseHandler( IJalderiaDataStream sender);
}
