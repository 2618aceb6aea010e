/*
 * Dresses the dig scene in one of three serialized themes chosen from the exhibition's map id. The
 * theme's sprites go onto the background, rock, ground and effect images, its sprite pool onto the
 * grid square, and its click sound onto the dig item.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class DigsceneItem
{
    public Sprite backGround;

    public Sprite rock;

    public Sprite ground;

    public Sprite groundBG;

    public Sprite[] gezi;

    public Sprite effect_1;
    public Sprite effect_2;

    public Sprite effect_3;


    public string clickSound;
}
public class Digscene : MonoBehaviour
{
    [SerializeField] DigsceneItem[] items;


    [SerializeField] Image backGround;

    [SerializeField] Image rock;

    [SerializeField] Image ground;

    [SerializeField] Image groundBG;


    [SerializeField] DigBoxItem gezi;

    [SerializeField] Image effect_1;
    [SerializeField] Image effect_2;

    [SerializeField] Image effect_3;


    [SerializeField] DigBoxItem digItem;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RandomScene()
    {
        int id = MainGame.Instance.ExhibitionInfo.ExhibitionData.map;
        DigsceneItem digsceneItem = null;

        // Map ids are not item indexes: 1 uses items[2], 2 uses items[0] and 3 uses items[1]; any
        // other id leaves digsceneItem null and the first assignment below throws.
        switch (id)
        {
            case 1:
                digsceneItem = items[2];
                break;
            case 2:
                digsceneItem = items[0];
                break;
            case 3:
                digsceneItem = items[1];
                break;
        }



        backGround.sprite = digsceneItem.backGround;

        rock.sprite = digsceneItem.rock;

        ground.sprite = digsceneItem.ground;

        groundBG.sprite = digsceneItem.groundBG;


        // DigBoxItem picks its sprite from maps only in Start, so this must run before that Start
        // for the new pool to show.
        gezi.maps = digsceneItem.gezi;

        effect_1.sprite = digsceneItem.effect_1;
        effect_2.sprite = digsceneItem.effect_2;
        effect_3.sprite = digsceneItem.effect_3;
        
        digItem.clickSound = digsceneItem.clickSound;
    }
}
