// Stand-in for the maker's shared pages (shop, rating, exchange, about, ad tip, unlock, rest),
// whose scripts are not here; not their code. Each page's buttons do what their names say.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MakerPage : MonoBehaviour
{
    void Start()
    {
        Wire("btn_close", () => Destroy(gameObject));
        Wire("btn_buy", () => IapManager.instance.BuyFullVersion());
        Wire("btn_restore", () => IapManager.instance.Restore());
        Wire("btn_rate", () => AnalyAdapter.getInstance().rateus());
    }

    void Wire(string button, UnityAction action)
    {
        Transform found = transform.Find(button);
        if (found != null)
        {
            found.GetComponent<Button>().onClick.AddListener(() =>
            {
                AudioManager.instance.PlayButtonSound();
                action();
            });
        }
    }
}
