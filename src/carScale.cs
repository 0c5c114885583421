/*
 * Endlessly squashes this UI element's Y scale to 0.95 and back, 0.5 s each way, with a sine ease.
 */
using UnityEngine;
using DG.Tweening;

public class carScale : MonoBehaviour
{
    void Start()
    {
        GetComponent<RectTransform>().DOScaleY(0.95f, 0.5f).SetEase(Ease.InSine).SetLoops(-1, LoopType.Yoyo);
    }
}
