using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One expectation a colonist can hold, as ItemLoader reads it from the expectation JSON and hands
/// it to NpcExpectationManager.LoadNpcExpectationInfo: its id, key and type, the translated texts
/// with their language keys, and one sub-info a topic (general, own room, room furniture, community
/// room, hospital room) with the wanted values and the mood (SM) ids given when it is met or not.
/// The general, room and furniture sub-infos exist from the start, as ItemLoader fills them field
/// by field; the community and hospital room infos are replaced whole.
/// </summary>
[System.Serializable]
public class NpcExpectationInfo
{
    public int ID;
    public string Key;
    public NpcExpectationManager.EXPECTATION_TYPE ExpectationType;

    public string Title;
    public string Description;
    public string EffectPoints;
    public string TitleKey;
    public string DescriptionKey;
    public string EffectPointsKey;

    public NpcExpectationGeneralInfoX NpcExpectationGeneralInfo = new NpcExpectationGeneralInfoX();
    public NpcExpectationRoomInfoX NpcExpectationRoomInfo = new NpcExpectationRoomInfoX();
    public NpcExpectationRoomFurnitueInfoX NpcExpectationRoomFurnitueInfo = new NpcExpectationRoomFurnitueInfoX();
    public NpcExpectationCommunityRoomInfoX NpcExpectationCommunityRoomInfo = new NpcExpectationCommunityRoomInfoX();
    public NpcExpectationHospitalRoomInfoX NpcExpectationHospitalRoomInfo = new NpcExpectationHospitalRoomInfoX();

    [System.Serializable]
    public class NpcExpectationGeneralInfoX
    {
        public List<int> SMIDsWhenNotMet = new List<int>();
        public List<int> SMIDsWhenMet = new List<int>();
    }

    /// <summary>
    /// The colonist's own (bed) room: wanted size and beauty, the moods for a room too small or
    /// large, too plain or beautiful, and for a room open to nature, not a bed room, with an open
    /// connection or shared with another colonist.
    /// </summary>
    [System.Serializable]
    public class NpcExpectationRoomInfoX
    {
        public int WantedSize;
        public float WantedBeautyFactor;
        public int SMIDRoomSizeSmall;
        public int SMIDRoomSizeLarge;
        public int SMIDRoomBeautyLow;
        public int SMIDRoomBeautyHigh;
        public List<int> SMIDsWhenOpenToNature = new List<int>();
        public List<int> SMIDsWhenNotBedRoom = new List<int>();
        public List<int> SMIDsWhenOpenConnection = new List<int>();
        public List<int> SMIDsWhenOtherColonistShares = new List<int>();
    }

    /// <summary>
    /// Furniture the colonist wants in its room, drawn by weight from items by id or by key.
    /// </summary>
    [System.Serializable]
    public class NpcExpectationRoomFurnitueInfoX
    {
        public List<NpcExpectationIDProbabilityInfoX> IDProbabilityInfos = new List<NpcExpectationIDProbabilityInfoX>();
        public List<NpcExpectationKeyProbabilityInfoX> KeyProbabilityInfos = new List<NpcExpectationKeyProbabilityInfoX>();
        public List<int> SMIDsWhenNotMet = new List<int>();
        public List<int> SMIDsWhenMet = new List<int>();
    }

    /// <summary>
    /// An item id and the weight it is drawn with.
    /// </summary>
    [System.Serializable]
    public class NpcExpectationIDProbabilityInfoX
    {
        public int ID;
        public int Probablity = 1;
    }

    /// <summary>
    /// An item key, the weight it is drawn with, how many are wanted (x to y) and the AI techs
    /// that must be known before it can be wanted.
    /// </summary>
    [System.Serializable]
    public class NpcExpectationKeyProbabilityInfoX
    {
        public string Key;
        public int Probablity = 1;
        public Vector2Int CountRange = new Vector2Int(1, 1);
        public List<int> RequiredAITechs = new List<int>();
    }

    [System.Serializable]
    public class NpcExpectationCommunityRoomInfoX
    {
        public int WantedSize;
        public float WantedBeautyFactor;
        public float WantedEntertainmentValuePerColonist = 20.0f;
        public int SMIDRoomSizeSmall;
        public int SMIDRoomSizeLarge;
        public int SMIDRoomBeautyLow;
        public int SMIDRoomBeautyHigh;
        public int SMIDRoomEntertainmentLow;
        public int SMIDRoomEntertainmentHigh;
        public int SMIDRoomUnfinished;
        public int MinDifferentConstruction;
    }

    [System.Serializable]
    public class NpcExpectationHospitalRoomInfoX
    {
        public int WantedSize;
        public float WantedBeautyFactor;
        public int SMIDRoomSizeSmall;
        public int SMIDRoomSizeLarge;
        public int SMIDRoomBeautyLow;
        public int SMIDRoomBeautyHigh;
        public int SMIDRoomBedsLow;
        public int SMIDRoomBedsHigh;
        public int SMIDRoomUnfinished;
        public float BedsPerColonitsFactor;
    }
}
