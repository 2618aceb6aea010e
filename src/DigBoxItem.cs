/*
 * One tappable square of the dig minigame. Init stores a callback that must be set before the
 * first click. Each click passes the square's world position to that callback. When it returns
 * true, the square plays its click sound, hides the surface image, shows the effect object and
 * locks itself against further clicks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 挖泥鳅-方格小游戏
/// </summary>
public class DigBoxItem : MonoBehaviour
{

    [SerializeField]
    public Image surfaceImg;
    [SerializeField]
    public GameObject gob_effect;

    InputHandlerForWakeng inputHandler;
    private bool playDissolve;

    public bool PlayDissolve { get => playDissolve; }
    public string clickSound;

    public Sprite[] maps;
    [SerializeField] Image map;
    /// <summary>
    /// Given the square's world position, returns whether a dig may be spent here; false leaves the
    /// square untouched.
    /// </summary>
    private Func<Vector2, bool> CountEvent;
    private void Start()
    {
        EventTriggerListener.Get(gameObject).onClick = DoEffectEvent;
        // The sprite is chosen once in Start, so later changes to maps do not alter this square's
        // sprite.
        map.sprite = maps[UnityEngine.Random.Range(0, maps.Length)];
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="countEvent">消耗次数</param>
    /// <param name="matOrigin"></param>
    public void Init(Func<Vector2, bool> countEvent, Material matOrigin)
    {

        CountEvent = countEvent;

    }

    private void DoEffectEvent(GameObject go)
    {
        if (!playDissolve)
        {
            // The clicked object's name must parse as an integer, or int.Parse throws before the
            // callback runs.
            int x = int.Parse(go.name);
            var b = CountEvent.Invoke(transform.position);
            if (b)
            {
                
                SingleTonBase<AudioController>.Instance.SoundPlay(clickSound, 1f);
                value = Time.time;
                playDissolve = true;
                surfaceImg.gameObject.SetActive(false);
                gob_effect.SetActive(true);
            }
         
        }
        else
        {
            DebugUtil.LogError("禁止状态！");
        }
    }
    float value = 0;
    void Update()
    {
      
      
      
    }



}
