/*
 * Shows the terrain map with one coloured marker per player start, and turns clicks on the map
 * into normalized start positions for TerrainMapManager. ReInitNewGame gives markers to owner IDs
 * in AIPlayerManager.PlayerOwnerIDs order. ResetStartPositions then places each marker from its
 * client's stored fraction, or from START_POSITION_MAINPLAYER in single player, and refreshes
 * marker sizes and labels. Stored fractions and anchored UI positions use opposite y directions,
 * so both conversion paths apply a 1 - y flip. SetTerrainMap only rescales markers, because marker
 * size depends on panel width and current map size.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class UINewGameWorldTerrainMapPanelScript : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private RectTransform rectTransform;

    [SerializeField]
    private Image imageTerrainMap;

    /// <summary>
    /// One player's start marker and its label; ownerID links it to a client or AI owner and stays
    /// at its last value until reassigned.
    /// </summary>
    [System.Serializable]
    private class StartSpawnInfo
    {
        [SerializeField]
        private RectTransform rectTransform;

        [SerializeField]
        private Image image;

        [SerializeField]
        private GameObject goNameInfo;

        [SerializeField]
        private TextMeshProUGUI textPosition;

        [SerializeField]
        private Image imageColor;

        public int ownerID;

        /// <summary>
        /// The parameter named position is a colour: it tints the marker and its label swatch, then
        /// shows both again.
        /// </summary>
        public void ReInit(Color position)
        {
            image.color = position;
            imageColor.color = position;
            SetEnabled(true);
        }

        /// <summary>
        /// Hides or shows the marker image and its label object together; the anchored position is
        /// left unchanged.
        /// </summary>
        public void SetEnabled(bool isEnabled)
        {
            image.enabled = isEnabled;
            goNameInfo.SetActive(isEnabled);
        }

        public void SetPosition(Vector2 position)
        {
            rectTransform.anchoredPosition = position;
        }

        public void SetText(string text)
        {
            textPosition.text = text;
        }

        /// <summary>
        /// Width and height are set equal, so the marker is always square.
        /// </summary>
        public void SetScale(float scale)
        {
            rectTransform.sizeDelta = new Vector2(scale, scale);
        }
    }

    [SerializeField]
    private List<StartSpawnInfo> startSpawnInfos = new List<StartSpawnInfo>();

    /// <summary>
    /// Every marker is hidden first, so markers left from a game with more players stay hidden. The
    /// i-th owner ID then goes to the i-th marker, so startSpawnInfos must have at least as many
    /// entries as PlayerOwnerIDs.
    /// </summary>
    public void ReInitNewGame()
    {
        foreach (StartSpawnInfo startSpawnInfo in startSpawnInfos)
        {
            startSpawnInfo.SetEnabled(false);
        }

        int i = 0;
        foreach (int ownerID in AIPlayerManager.PlayerOwnerIDs)
        {
            startSpawnInfos[i].ownerID = ownerID;
            startSpawnInfos[i].ReInit(AIPlayerManager.GetGeneralMaterials(ownerID).MCs.ColorStartPosition);
            i++;
        }

        // Placement matches markers by ownerID, so it must run after the assignment loop.
        ResetStartPositions();
    }

    /// <summary>
    /// Subtracts the panel position from the click, divides by lossyScale to undo canvas scaling
    /// and by sizeDelta to normalize, then flips y. Example: panel at (100,500), scale 1, size
    /// 400x400, click (300,400): offset (200,-100), then (200,100), then (0.5,0.25), and y becomes
    /// 0.75.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        Vector2 positionMain = eventData.position - new Vector2(rectTransform.position.x, rectTransform.position.y);
        positionMain = new Vector2(positionMain.x / rectTransform.lossyScale.x, -positionMain.y / rectTransform.lossyScale.y);

        positionMain.x /= rectTransform.sizeDelta.x;
        positionMain.y /= rectTransform.sizeDelta.y;
        positionMain.y = 1 - positionMain.y;

        TerrainMapManager.NTNewGameSetStartPositionClient(positionMain);
    }

    public void SetTerrainMap(Sprite sprite)
    {
        imageTerrainMap.sprite = sprite;

        ResetStartScales();
    }

    /// <summary>
    /// Inverse of the click mapping: x is multiplied by width, and y becomes (1 - y) times negative
    /// height. Example: (0.5,0.75) on 400x400 gives (200,-100). A marker whose ownerID matches no
    /// client keeps its previous position.
    /// </summary>
    public void ResetStartPositions()
    {
        foreach (KeyValuePair<int, NTClient> client in MainManager.NetworkMainManager.NetworkMainClient.NTClientPool.NTClients)
        {
            NTClient ntClient = client.Value;
            foreach (StartSpawnInfo startSpawnInfo in startSpawnInfos)
            {
                if (startSpawnInfo.ownerID == ntClient.ID)
                {
                    Vector2 positionStart = ntClient.NTClientDataClient.TerrainMapStartPosition;

                    positionStart.x *= rectTransform.sizeDelta.x;
                    positionStart.y = 1 - positionStart.y;
                    positionStart.y *= -rectTransform.sizeDelta.y;

                    startSpawnInfo.SetPosition(positionStart);
                }
            }
        }

        // In single player the first marker is overridden with the fixed main-player start,
        // whatever the client loop set.
        if (NTSettings.IsSinglePlayer())
        {
            Vector2 positionStart = TerrainMapManager.START_POSITION_MAINPLAYER;

            positionStart.x *= rectTransform.sizeDelta.x;
            positionStart.y = 1 - positionStart.y;
            positionStart.y *= -rectTransform.sizeDelta.y;

            startSpawnInfos[0].SetPosition(positionStart);
        }

        ResetStartScales();
        ResetPositionTexts();
    }

    /// <summary>
    /// Edge length = panel width / map size * 20, the same for every marker; e.g. width 400 and map
    /// size 2000 give 4.
    /// </summary>
    public void ResetStartScales()
    {
        foreach (StartSpawnInfo startSpawnInfo in startSpawnInfos)
        {
            startSpawnInfo.SetScale((rectTransform.sizeDelta.x / TerrainMapManager.GetMapSize(TerrainMapManager.CURRENT_MAP_SIZE)) * 10.0f * 2.0f);
        }
    }

    /// <summary>
    /// Labels show a fraction times the map size, truncated toward zero; e.g. 0.5 on size 1024
    /// gives 512. Checked in order: single player, then a network client, then a fallback.
    /// </summary>
    public void ResetPositionTexts()
    {
        Vector2 startPositionC;

        if (NTSettings.IsSinglePlayer())
        {
            startPositionC = TerrainMapManager.START_POSITION_MAINPLAYER;
            Vector2Int startPosition = new Vector2Int((int)(startPositionC.x * TerrainMapManager.GetMapSize(TerrainMapManager.CURRENT_MAP_SIZE)), (int)(startPositionC.y * TerrainMapManager.GetMapSize(TerrainMapManager.CURRENT_MAP_SIZE)));
            startSpawnInfos[0].SetText(LanguageManager.GetEntry("aiplayers_diplomacytype_mainplayer") + " " + startPosition);
            return;
        }

        // Applies only when a main client exists; the main owner gets the localized main-player
        // label and others their client name.
        if (MainManager.NetworkMainManager.NetworkMainClient.NTClientPool.MainNTClient != null)
        {
            foreach (KeyValuePair<int, NTClient> client in MainManager.NetworkMainManager.NetworkMainClient.NTClientPool.NTClients)
            {
                NTClient ntClient = client.Value;
                foreach (StartSpawnInfo startSpawnInfo in startSpawnInfos)
                {
                    if (startSpawnInfo.ownerID == ntClient.ID)
                    {
                        startPositionC = ntClient.NTClientDataClient.TerrainMapStartPosition;
                        Vector2Int startPosition = new Vector2Int((int)(startPositionC.x * TerrainMapManager.GetMapSize(TerrainMapManager.CURRENT_MAP_SIZE)), (int)(startPositionC.y * TerrainMapManager.GetMapSize(TerrainMapManager.CURRENT_MAP_SIZE)));
                        startSpawnInfo.SetText((startSpawnInfo.ownerID == NTSettings.MAIN_OWNER_ID ? LanguageManager.GetEntry("aiplayers_diplomacytype_mainplayer") : ntClient.Name) + " " + startPosition);
                    }
                }
            }

            return;
        }

        // Fallback when neither case applies: the first marker is labelled with the map centre.
        startPositionC = new Vector2(0.5f, 0.5f);
        Vector2Int startPositionD = new Vector2Int((int)(startPositionC.x * TerrainMapManager.GetMapSize(TerrainMapManager.CURRENT_MAP_SIZE)), (int)(startPositionC.y * TerrainMapManager.GetMapSize(TerrainMapManager.CURRENT_MAP_SIZE)));
        startSpawnInfos[0].SetText(LanguageManager.GetEntry("aiplayers_diplomacytype_mainplayer") + " " + startPositionD);
    }
}
