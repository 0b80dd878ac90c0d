using UnityEngine;

/// <summary>
/// Uploads the player's own team and equipment to the arena.
/// </summary>
public class SendPlayerData : MonoBehaviour
{
    static SendPlayerData instances;

    public static SendPlayerData Instances
    {
        get
        {
            if (instances == null)
            {
                instances = (SendPlayerData)FindObjectOfType(typeof(SendPlayerData));
            }
            return instances;
        }
    }

    public void SendGameData()
    {
    }
}
