/*
 * Publishes itself as the static instance and saves levelID as "Last Level" in Awake.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public int levelID;

    void Awake()
    {
        instance = this;
        PlayerPrefs.SetInt("Last Level", levelID);
    }
}
