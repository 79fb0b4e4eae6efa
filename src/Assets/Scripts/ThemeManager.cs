/*
 * Holds the per-stage theme sprites and applies them. Awake groups the soil, wood, mineral and
 * monster arrays into lists ordered Forest, Desert, Ice, Lava, so indices 0 to 3 select a theme.
 * Set reads GameManager.stage and swaps the sun, background, ground and treasure box sprites to
 * that stage's entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThemeManager : ObjectBase
{

    private static ThemeManager m_instance = null;
    public static ThemeManager Instance { get { return m_instance; } }


    public Sprite[] SunSprite;
    public Sprite[] ForestMonster;
    public Sprite[] DesertMonster;
    public Sprite[] IceMonster;
    public Sprite[] LavaMonster;

    public Sprite[] ForestSoilBlock;
    public Sprite[] ForestWoodBlock;
    public Sprite[] ForestMineralBlock;

    public Sprite[] DesertSoilBlock;
    public Sprite[] DesertWoodBlock;
    public Sprite[] DesertMineralBlock;

    public Sprite[] IceSoilBlock;
    public Sprite[] IceWoodBlock;
    public Sprite[] IceMineralBlock;

    public Sprite[] LavaSoilBlock;
    public Sprite[] LavaWoodBlock;
    public Sprite[] LavaMineralBlock;

    public Sprite[] GroundBlock;
    public Sprite[] SideBlock;
    public Sprite[] BackBlock;
    public Sprite[] TeasureBox;

    public Sprite[] BackgroundImage;
    public Sprite[] BackgroundGroundImage;

    public SpriteRenderer Sun;
    public SpriteRenderer[] Bg;
    public SpriteRenderer Bgg;

    public List<Sprite[]> soilBlock = new List<Sprite[]>();
    
    public List<Sprite[]> woodBlock = new List<Sprite[]>();
    
    public List<Sprite[]> mineralBlock = new List<Sprite[]>();

    public List<Sprite[]> monster = new List<Sprite[]>();
    

    /// <summary>
    /// Runs after the inspector has assigned the arrays, so the lists receive those arrays; Set
    /// itself reads the arrays directly.
    /// </summary>
    void Awake()
    {
        soilBlock.Add(ForestSoilBlock);
        soilBlock.Add(DesertSoilBlock);
        soilBlock.Add(IceSoilBlock);
        soilBlock.Add(LavaSoilBlock);

        woodBlock.Add(ForestWoodBlock);
        woodBlock.Add(DesertWoodBlock);
        woodBlock.Add(IceWoodBlock);
        woodBlock.Add(LavaWoodBlock);

        mineralBlock.Add(ForestMineralBlock);
        mineralBlock.Add(DesertMineralBlock);
        mineralBlock.Add(IceMineralBlock);
        mineralBlock.Add(LavaMineralBlock);

        monster.Add(ForestMonster);
        monster.Add(DesertMonster);
        monster.Add(IceMonster);
        monster.Add(LavaMonster);
        
        m_instance = this;
    }

    public void Set()
    {
        // Stage numbers start at 1, so stage 1 reads index 0 of every array, and each array needs
        // one entry per stage.
        int stageIndex = GameManager.stage - 1;
        Sun.sprite = SunSprite[stageIndex];
        
        for (int i = 0; i < Bg.Length; i++)
        {
            Bg[i].sprite = BackgroundImage[stageIndex];
        }
        // Bg[2] is mirrored and moved for stage indices 1 to 3 and left unmirrored at x 4.910034
        // otherwise, so Bg needs at least three renderers. Example: stage 4 gives index 3, scale
        // (-1, 1, 1) and x 5.760657.
        switch (stageIndex)
        {
            case 1:
                Bg[2].transform.localScale = new Vector3(-1, 1, 1);
                Bg[2].transform.localPosition = new Vector3(5.71593f, 0, 0);
                break;
            case 2:
                    Bg[2].transform.localScale = new Vector3(-1, 1, 1);
                    Bg[2].transform.localPosition = new Vector3(5.71593f, 0, 0);
                    break;
            case 3:
                Bg[2].transform.localScale = new Vector3(-1, 1, 1);
                Bg[2].transform.localPosition = new Vector3(5.760657f, 0, 0);
                break;
            default:
                Bg[2].transform.localScale = new Vector3(1, 1, 1);
                Bg[2].transform.localPosition = new Vector3(4.910034f, 0, 0);
                break;
        }
        
        Bgg.sprite = BackgroundGroundImage[stageIndex];

        // Gives every bonus box the treasure box sprite for the current stage.
        for (int i = 0; i < BonusManager.Instance.bonusObjects.Count; i++)
        {
            BonusManager.Instance.bonusObjects[i].bonusBox.cachedSpriteRenderer.sprite = TeasureBox[GameManager.stage-1];
        }
    }


}
