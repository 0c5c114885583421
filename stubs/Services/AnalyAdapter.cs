// Stand-in for the phone's store-rating plugin (not its code): it opens no store page. It reports
// the rating as done in the next frame, by SendMessage to the object that the plugins report to.
using UnityEngine;

public class AnalyAdapter
{
    private static AnalyAdapter _instance;

    public static AnalyAdapter getInstance()
    {
        if (_instance == null)
        {
            _instance = new AnalyAdapter();
        }
        return _instance;
    }

    public void rateus()
    {
        Debug.Log("[rating] store rating page asked");
        IapAdapter.getInstance().Report("OnRateusSucced", null);
    }
}
