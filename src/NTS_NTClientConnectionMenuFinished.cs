using System;

/// <summary>
/// Signal that the connection menu is finished. It carries no data.
/// </summary>
public struct NTS_NTClientConnectionMenuFinished
{
}
