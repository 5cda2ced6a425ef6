/*
 * Drives one row of the music player list. set stores the song's index, name and time and writes
 * them to child Text objects, and Awaken then shows the row as locked, selected or available. The
 * five children are used by position: 0 shows the time, 1 is shown only when locked, 2 shows the
 * index number, 3 is the playing emblem that swaps places with 2, and 4 shows the name. select and
 * deselect only recolor the time and name texts, green or white.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicPlayerButton : MonoBehaviour
{
    [SerializeField] private GameObject[] childs = new GameObject[5];
    private bool unlocked;
    private bool selected;
    private int index;
    private string songTime;
    private string songName;

    private Color white = new Vector4(1f, 1f, 1f, 1f);
    private Color green = new Vector4(0, 0.867f, 0, 1);
    private Color disabled = new Vector4(0.91f, 0.91f, 0.91f, 0.65f);

    public void Awaken(int syncInt)
    {
        // index is 1-based (the list passes i + 1 to set), so index - 1 is the 0-based song slot
        // that DankCoinSaver checks.
        unlocked = DankCoinSaver.getUnlocked(index-1);
        if(!unlocked)
        {
            childs[0].SetActive(false);
            childs[1].SetActive(true);
            childs[3].SetActive(false);
            childs[4].SetActive(true);
            childs[2].GetComponent<Text>().color = disabled;
            childs[4].GetComponent<Text>().color = disabled;
            GetComponent<Button>().interactable = false;
            if(syncInt == 1)
            {
                sync();
            }
        } else
        {
            if(selected)
            {
                // MusicPlayer parses the playing clip's name into a song number and returns -1 for
                // background music, so the emblem shows only when this row's 1-based number is the
                // one playing.
                playEmblem(MusicPlayer.getPlayingIndex() == index);
                childs[0].GetComponent<Text>().color = green;
                childs[4].GetComponent<Text>().color = green;
            } else
            {
                childs[0].SetActive(true);
                childs[1].SetActive(false);
                childs[3].SetActive(false);
                childs[4].SetActive(true);
                childs[2].GetComponent<Text>().color = white;
                childs[4].GetComponent<Text>().color = white;
                GetComponent<Button>().interactable = true;
                if (syncInt == 1)
                {
                    sync();
                }
            }
        }
    }

    public void sync()
    {
        // An empty string leaves whatever text the child already has.
        if(songTime != string.Empty)
        {
            childs[0].GetComponent<Text>().text = songTime;
        }
        childs[2].GetComponent<Text>().text = index.ToString();
        if (songName != string.Empty)
        {
            childs[4].GetComponent<Text>().text = songName;
        }
    }
    public void select()
    {
        selected = true;
        childs[0].GetComponent<Text>().color = green;
        childs[4].GetComponent<Text>().color = green;
    }

    public void deselect()
    {
        selected = false;
        childs[0].GetComponent<Text>().color = white;
        childs[4].GetComponent<Text>().color = white;
    }

    public void playEmblem(bool value)
    {
        childs[2].gameObject.SetActive(!value);
        childs[3].gameObject.SetActive(value);
    }

    public void set(int songIndex, string name, string time)
    {
        index = songIndex;
        songName = name;
        songTime = time;
        sync();
    }
}
