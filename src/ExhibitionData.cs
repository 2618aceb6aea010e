/*
 * Serializable record of one exhibition's numeric name, body type, stage, gold and unlock values,
 * fragment ids and map size, plus map layout offsets, scale and excavation cost.
 */
using System;

[Serializable]
public class ExhibitionData {
    public int id;
    public string txt;
    public int name;
    public int somatotype;
    public int typeStage;
    public int goldBase;
    public int gatherTogetherProceeds;
    public int unlockProceedsAd;
    public int unlockExhibitionGold;
    public int[] fragmentId;
    public int[] mapSize;
    public int map;
    public string mapName;
    public float offsetX;
    public float offsetY;
    public float scale;
    public float excavationCost;
}
