// Part of the phone plugins' stand-ins (not their code): a plugin's report reaches the game as the
// phone delivers it, by SendMessage to the named object in the next frame.
using System.Collections.Generic;
using UnityEngine;

public class NativeMessages : MonoBehaviour
{
    private static readonly Queue<string[]> queue = new Queue<string[]>();
    private static NativeMessages driver;

    public static void Send(string objectName, string method, string value)
    {
        if (!driver)
        {
            // A new player: nothing is left over from an earlier one.
            queue.Clear();
            GameObject go = new GameObject("[NativeMessages]");
            DontDestroyOnLoad(go);
            driver = go.AddComponent<NativeMessages>();
        }
        queue.Enqueue(new[] { objectName, method, value });
    }

    void Update()
    {
        while (queue.Count > 0)
        {
            string[] message = queue.Dequeue();
            GameObject target = GameObject.Find(message[0]);
            if (target == null)
            {
                Debug.LogWarning("[plugins] no object '" + message[0] + "' to report " + message[1] + " to");
                continue;
            }
            target.SendMessage(message[1], message[2]);
        }
    }
}
