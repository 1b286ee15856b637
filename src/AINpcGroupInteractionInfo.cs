/*
 * Serializable data for player interaction with an NPC group: dialog keys, captive icons, the
 * quest setup key, and one AINpcGroupTraderInfo per trader with its trade key, icons, flags and
 * barter options. AINpcCreateManager resolves AINpcGroupInteractionInfoKS.KeyInfo against KeyThis
 * with a "default" fallback, and after loading it only logs whether each TradeKey resolves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AINpcGroupInteractionInfoKS
{
    public string KeyInfo = "default";
}

[Serializable]
public class AINpcGroupInteractionInfo
{
    public string KeyThis = "default";
    public List<AINpcGroupTraderInfo> AINpcGroupTraderInfos = new List<AINpcGroupTraderInfo>();
    public string AIDialogKeysMainPlayer = "aidialog_default";
    public string AIDialogKeysOtherPlayer = "aidialog_default";
    public string AIDialogKeyDefault = "aidialog_default";
    public string AIDialogKeyCaptive = "aidialog_default_silent";
    public string TradeIconCaptive = "default";
    public string InteractIconCaptive = "default";
    public AINpcGroupQuestCreateInfoKS AINpcGroupQuestCreateInfoKS = new AINpcGroupQuestCreateInfoKS();

    [Serializable]
    public class AINpcGroupTraderInfo
    {
        public string TradeKey;
        public string TradeIcon;
        public string InteractIcon;
        public bool IsKeepIconAfterEvent;
        public bool IsSearchMarketTable;
        public bool IsLockedByDemo;
        public int BarterOptionsCount;
        public float SpawnProbability = 1;
        public string AIDialogKeysMainPlayer = "aidialog_default";
        public string AIDialogKeysOtherPlayer = "aidialog_default";
        public List<int> FixedBarterOptions = new List<int>();
    }
}
