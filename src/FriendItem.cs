/*
 * Fills one invitee row. The name is set directly, the avatar is downloaded in a coroutine, the
 * background is picked from the stage list, and each RedBagItem receives one stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using Protobuf;
using Google.Protobuf.Collections;

public class FriendItem : MonoBehaviour
{
    public Image imgBg;
    public Sprite[] sprBgs;
    public Text texName;
    public RawImage imgIcon;
    private Texture2D iconTexture;
    public RedBagItem[] redBags;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Init(InviteeInfo inviteeInfo)
    {
        texName.text = inviteeInfo.HumanSimpleInfo.Name;

        StartCoroutine(ShowIcon(inviteeInfo.HumanSimpleInfo.Avatar));

        SetBg(inviteeInfo.Stages);

        for (int i = 0; i < redBags.Length; i++)
        {
            // Bag i gets Stages[i + 1], so Stages needs at least redBags.Length + 1 entries; entry
            // 0 only affects the background.
            redBags[i].Init(i, inviteeInfo.Stages[i + 1]);
        }
    }

    private void SetBg(RepeatedField<ItemInfo> stages)
    {
        var hasAdd = false;
        for (int i = 0; i < stages.Count; i++)
        {
            // Any stage with Count above 1 picks sprite 0: counts {1, 1, 2} give sprite 0, while
            // all ones or an empty list give sprite 1.
            if (stages[i].Count - 1 > 0)
            {
                hasAdd = true;
                break;
            }
        }

        imgBg.sprite = sprBgs[hasAdd ? 0 : 1];
    }

    IEnumerator ShowIcon(string avatar)
    {
        // A null or empty avatar URL, or a failed request, leaves the icon hidden.
        if (!string.IsNullOrEmpty(avatar))
        {
            UnityWebRequest request = UnityWebRequest.Get(avatar);
            yield return request.SendWebRequest();
            if (string.IsNullOrEmpty(request.error))
            {
                imgIcon.gameObject.SetActive(true);
                Texture2D texture2d = new Texture2D(80, 80, TextureFormat.RGB24, false);
                // LoadImage resizes the texture to the decoded image, so the 80x80 size is only a
                // starting value.
                texture2d.LoadImage(request.downloadHandler.data);
                // The row's previous avatar is released before the new one takes its place.
                if (iconTexture) Destroy(iconTexture);
                imgIcon.texture = iconTexture = texture2d;
            }
            else
            {
                imgIcon.gameObject.SetActive(false);
            }
            request.Dispose();
        }
        else
        {
            imgIcon.gameObject.SetActive(false);
        }
    }
}
