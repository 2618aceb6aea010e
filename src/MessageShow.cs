/*
 * Shows floating messages. Each call clones the uiText template under this object, sets its text
 * and places it at the local origin. It then tweens the clone up to local Y 200 over two seconds
 * along the curve and destroys it. Because every message is a separate clone, several can overlap.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MessageShow : SingleTonBase<MessageShow>
{
    [SerializeField]
    Text uiText;

    [SerializeField]
    AnimationCurve curve;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void ShowMessage(int id)
    {
        // The id is resolved through the language table before the shared display steps.
        string text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(id);

        GameObject gob = Instantiate(uiText.gameObject, transform);
        gob.GetComponent<Text>().text = text;
        gob.transform.localPosition = Vector3.zero;
        gob.gameObject.SetActive(true);

        gob.transform.DOLocalMoveY(200, 2f).SetEase(curve).OnComplete(() =>
        {
            Destroy(gob);
        });
    }

    public void ShowMessage(string text)
    {
        GameObject gob = Instantiate(uiText.gameObject, transform);
        gob.GetComponent<Text>().text = text;
        gob.transform.localPosition = Vector3.zero;
        gob.gameObject.SetActive(true);

        gob.transform.DOLocalMoveY(200, 2f).SetEase(curve).OnComplete(() =>
        {
            Destroy(gob);
        });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
