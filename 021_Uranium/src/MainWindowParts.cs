using CommonLogic.Objects;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;

/// <summary>
/// The transfer program's WPF main window is not part of this source (WPF is not rebuilt). Only
/// the members the cloud back ends use are here: the transfer grid and the list of transfers.
/// </summary>
public class dje_q9LYX3299PTFZWKWKTVWQQK9RNKND9KJRBZLSW2Q74BFVGBKCBK3H9T8SP6SH9VUZPSBJY9KH2U4VW_ejd
{
  public TransferGrid aktx = new TransferGrid();
  public List<transferDetails> akqm = new List<transferDetails>();
}

/// <summary>The grid of transfers: refreshed through its items view on its own dispatcher.</summary>
public class TransferGrid : DispatcherObject
{
  public ICollectionView Items;
}
