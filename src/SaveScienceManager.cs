using System;
using System.Collections.Generic;

/// <summary>
/// Part of SaveManagers: per owner the researched science fields and the field being researched.
/// </summary>
[Serializable]
public class SaveScienceManager
{
    public List<SaveScienceOwnerInfo> SaveScienceOwnerInfos = new List<SaveScienceOwnerInfo>();

    [Serializable]
    public class SaveScienceOwnerInfo
    {
        public int OwnerID;
        public int CurrentScienceFieldID = -1;
        public List<int> ResearchedScienceFieldIDs = new List<int>();
    }
}
