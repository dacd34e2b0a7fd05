using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level controller: starts a round and sends the enemies in waves until gCount_CustomMode
/// have come; the round is won when they are all killed.
/// </summary>
public class LevelSniper : MonoBehaviour {

    public GameObject gangster;
    private int wave;

    void Start()
    {
        Messenger.AddListener("startGame", startGame);
        Messenger.AddListener("makeGangstersWaveDefaultMode", makeGangstersWaveDefaultMode);
        Messenger.AddListener("makeGangstersLevel", makeGangstersLevel);
    }

    void startGame()
    {
        // Enemies of a previous round go, alive or dead.
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Gangsters"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("GangstersDeath"))
        {
            Destroy(g);
        }
        GameData.kills = 0;
        GameData.headshots = 0;
        GameData.gCountKilled_DefaultMode = 0;
        GangsterCS.ResetGangster();
        // The map may be new, so the enemies look its points up again.
        GangsterCS.gangsterPoints = null;
        GangsterCS.hidePoints = null;
        wave = 0;
        makeGangstersWaveDefaultMode();
    }

    void makeGangstersWaveDefaultMode()
    {
        int count = Mathf.Min(GameData.gCountOneWave_DefaultMode, GameData.gCount_CustomMode - GameData.gCountKilled_DefaultMode);
        GameObject[] points = GameObject.FindGameObjectsWithTag("GangstersPoint" + GameData.curMapPos);
        Transform player = GameObject.Find("_Player").transform;
        // Each enemy takes a point of its own while free points last.
        List<GameObject> free = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            if (free.Count == 0)
            {
                free.AddRange(points);
            }
            int k = Random.Range(0, free.Count);
            Vector3 pos = free[k].transform.position;
            free.RemoveAt(k);
            Vector3 toPlayer = player.position - pos;
            toPlayer.y = 0;
            Instantiate(gangster, pos, Quaternion.LookRotation(toPlayer, Vector3.up));
        }
        wave++;
        Messenger<string>.Broadcast("showWave", "Wave " + wave);
    }

    void makeGangstersLevel()
    {
        Messenger<bool>.Broadcast("showGameOver", true);
    }
	void Update () {
	
	}
}
