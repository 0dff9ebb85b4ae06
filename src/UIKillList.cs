/*
 * Queues kill messages and shows them one at a time on a label, each for about a second. The
 * object hides itself when the queue is empty and the timer comes round again. DisplayKilledOne
 * looks up the remote player's display name, queues it, activates the object and restarts the
 * timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIKillList : MonoBehaviour
{

    public UILabel label;

    protected List<string> killedNames = new List<string>();

    protected string localStr;

    private Timer timer = new Timer(1.0f);

    void Awake()
    {
        localStr = LocalizationManager.GetInstance().GetString("MSG_FFA_KILL");
        gameObject.SetActive(false);
    }

    void Start()
    {

    }

    void Update()
    {
        if (killedNames.Count > 0)
        {
            if (timer.Ready())
            {
                // Takes the oldest queued name first, so messages appear in the order the kills
                // were reported.
                string str = killedNames[0];
                label.text = string.Format(localStr, str);
                killedNames.RemoveAt(0);

                timer.Do();

            }
        }
        else if (timer.Ready())
        {
            gameObject.SetActive(false);
        }
    }

    public void DisplayKilledOne(int channelId)
    {
        gameObject.SetActive(true);

        RemotePlayer remote = GameWorld.GetInstance().GetRemotePlayerByUserID(channelId);

        // An unknown id still queues an entry, which shows with an empty name in the formatted
        // text.
        string username = remote != null ? remote.GetDisplayName() : string.Empty;

        killedNames.Add(username);

        timer.SetTimer(1.0f, true);
    }
}
