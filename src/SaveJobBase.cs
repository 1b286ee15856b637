using System;

/// <summary>
/// Base of the saved jobs; JobBase.Load takes it. The saved state itself lives in the job save
/// that derives from it.
/// </summary>
[Serializable]
public class SaveJobBase
{
}
