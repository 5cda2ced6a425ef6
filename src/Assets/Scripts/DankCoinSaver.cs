/*
 * Holds the catalogue of fourteen songs, their display details and a saved lock state, and answers
 * lock and grouping queries. Songs are addressed either by 0-based position or by the Songs enum,
 * and the int overloads convert through indexToEnum to the same table lookups. Lock state is
 * stored in PlayerPrefs under each song's levelGUIDs key and copied into slot 4 of its songInfo
 * entry by refreshSongInfo, which every unlock calls so that reads stay in step with storage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class DankCoinSaver : MonoBehaviour
{
	private static DankCoinSaver self = null;

	/// <summary>
	/// Each entry holds, in order, the title, the featuring credit (empty when there is none), the
	/// producer credit, the running time as text and the boxed lock state. The getters cast by
	/// these fixed positions, so reordering fields breaks them. Slot 4 starts as LOCKED and is
	/// overwritten from PlayerPrefs.
	/// </summary>
	private static Dictionary<Songs, object[]> songInfo = new Dictionary<Songs, object[]>()
	{
		{ Songs.TRACK_01,
			new object[] {
				"Anna Kendrick",
				string.Empty,
				"Prod. God.Damn.Chan",
				"3:01",
				LOCKED
			}
		},
		{ Songs.TRACK_02,
			new object[] {
				"Another Man's Logo",
				"Feat. Shang High",
				"Prod. God.Damn.Chan",
				"3:21",
				LOCKED
			}
		},
		{ Songs.TRACK_03,
			new object[] {
				"All You Need Is You",
				"Feat. Cam Groves, J-Spin ",
				"Prod. God.Damn.Chan, Decap",
				"5:24",
				LOCKED
			}
		},
		{ Songs.TRACK_04,
			new object[] {
				"Good Luck With Your Life",
				string.Empty,
				"Prod. God.Damn.Chan",
				"5:02",
				LOCKED
			}
		},
		{ Songs.TRACK_05,
			new object[] {
				"Pretty Dope",
				string.Empty,
				"Prod. God.Damn.Chan",
				"4:33",
				LOCKED
			}
		},
		{ Songs.TRACK_06,
			new object[] {
				"Buy Now",
				string.Empty,
				"Prod. God.Damn.Chan",
				"4:13",
				LOCKED
			}
		},
		{ Songs.TRACK_07,
			new object[] {
				"Ayup",
				string.Empty,
				"Prod. God.Damn.Chan",
				"4:02",
				LOCKED
			}
		},
		{ Songs.TRACK_08,
			new object[] {
				"Listen Up Bub",
				string.Empty,
				"Prod. God.Damn.Chan",
				"3:45",
				LOCKED
			}
		},
		{ Songs.TRACK_09,
			new object[] {
				"Poof!",
				string.Empty,
				"Prod. God.Damn.Chan, KGFREEZE",
				"3:46",
				LOCKED
			}
		},
		{ Songs.TRACK_10,
			new object[] {
				"Used To",
				"Feat. J-Spin",
				"Prod. God.Damn.Chan",
				"3:29",
				LOCKED
			}
		},
		{ Songs.TRACK_11,
			new object[] {
				"Where Was This Shit When I Was Broke",
				"Feat. Dave Gutter, My Wife",
				"Prod. God.Damn.Chan",
				"4:12",
				LOCKED
			}
		},
		{ Songs.TRACK_12,
			new object[] {
				"Speezus",
				string.Empty,
				"Prod. God.Damn.Chan",
				"4:39",
				LOCKED
			}
		},
		{ Songs.TRACK_13,
			new object[] {
				"Checkers or Chess",
				string.Empty,
				"Prod. God.Damn.Chan",
				"3:44",
				LOCKED
			}
		},
		{ Songs.TRACK_14,
			new object[] {
				"I Wanna Keep It",
				string.Empty,
				"Prod. God.Damn.Chan",
				"3:54",
				LOCKED
			}
		}
	};

	/// <summary>
	/// Maps 0-based positions to songs; enumToIndex below is its exact inverse, and the two must
	/// change together.
	/// </summary>
	private static Dictionary<int, Songs> indexToEnum = new Dictionary<int, Songs>()
	{
		{ 0, Songs.TRACK_01 },
		{ 1, Songs.TRACK_02 },
		{ 2, Songs.TRACK_03 },
		{ 3, Songs.TRACK_04 },
		{ 4, Songs.TRACK_05 },
		{ 5, Songs.TRACK_06 },
		{ 6, Songs.TRACK_07 },
		{ 7, Songs.TRACK_08 },
		{ 8, Songs.TRACK_09 },
		{ 9, Songs.TRACK_10 },
		{ 10, Songs.TRACK_11 },
		{ 11, Songs.TRACK_12 },
		{ 12, Songs.TRACK_13 },
		{ 13, Songs.TRACK_14 }
	};

	private static Dictionary<Songs, int> enumToIndex = new Dictionary<Songs, int>()
	{
		{ Songs.TRACK_01, 0 },
		{ Songs.TRACK_02, 1 },
		{ Songs.TRACK_03, 2 },
		{ Songs.TRACK_04, 3 },
		{ Songs.TRACK_05, 4 },
		{ Songs.TRACK_06, 5 },
		{ Songs.TRACK_07, 6 },
		{ Songs.TRACK_08, 7 },
		{ Songs.TRACK_09, 8 },
		{ Songs.TRACK_10, 9 },
		{ Songs.TRACK_11, 10 },
		{ Songs.TRACK_12, 11 },
		{ Songs.TRACK_13, 12 },
		{ Songs.TRACK_14, 13 }
	};

	private static Songs[,] levelGroups = new Songs[,]{
		{ Songs.TRACK_01, Songs.TRACK_02, Songs.TRACK_04 },
		{ Songs.TRACK_05, Songs.TRACK_06, Songs.TRACK_07 },
		{ Songs.TRACK_08, Songs.TRACK_09, Songs.TRACK_10 },
		{ Songs.TRACK_11, Songs.TRACK_12, Songs.TRACK_13 },
		{ Songs.TRACK_03, Songs.TRACK_14, Songs.TRACK_03 }
	};

	/// <summary>
	/// Gives each song's levelGroups row and must agree with those rows; for example, TRACK_06 maps
	/// to 1 because it sits in row 1.
	/// </summary>
	private static Dictionary<Songs, int> groupLookupTable = new Dictionary<Songs, int>()
	{
		{ Songs.TRACK_01, 0 },
		{ Songs.TRACK_02, 0 },
		{ Songs.TRACK_04, 0 },
		{ Songs.TRACK_03, 4},
		{ Songs.TRACK_14, 4},
		{ Songs.TRACK_05, 1 },
		{ Songs.TRACK_06, 1 },
		{ Songs.TRACK_07, 1 },
		{ Songs.TRACK_08, 2 },
		{ Songs.TRACK_09, 2 },
		{ Songs.TRACK_10, 2 },
		{ Songs.TRACK_11, 3 },
		{ Songs.TRACK_12, 3 },
		{ Songs.TRACK_13, 3 }
	};

	/// <summary>
	/// PlayerPrefs keys for lock state. NONE has a key but no songInfo entry, and refreshSongInfo
	/// reads only the fourteen indexed songs.
	/// </summary>
	public static Dictionary<Songs, string> levelGUIDs = new Dictionary<Songs, string>()
	{
		{ Songs.TRACK_01, "fe26fcbe-739a-4bc5-80fc-8c7e03c491d7" },
		{ Songs.TRACK_02, "fad88447-356f-457b-8c75-10c47038ced2" },
		{ Songs.TRACK_03, "609b06ba-3ce5-4c8f-a43e-86381c40f617" },
		{ Songs.TRACK_04, "4396869c-fedf-48e1-ba1f-c22622e9f8d9" },
		{ Songs.TRACK_05, "462afc96-4cbd-41c3-8876-84b49d715f12" },
		{ Songs.TRACK_06, "5ab587e8-4ad4-4d0c-93ea-b8181c501008" },
		{ Songs.TRACK_07, "6085c77e-e707-4598-be0f-48dd86af12b0" },
		{ Songs.TRACK_08, "b5741c5f-1ea9-412c-a83e-5494b5ebe1bd" },
		{ Songs.TRACK_09, "6d5bbf40-f10c-4b27-8e86-4a70786874db" },
		{ Songs.TRACK_10, "0ecf9642-fdcd-4be8-b356-8d455897f972" },
		{ Songs.TRACK_11, "fb7c4654-4419-4eb5-8cc5-0f25fe65d2ff" },
		{ Songs.TRACK_12, "5b64fb4b-2bdc-4b7f-bf50-5b17c75e2126" },
		{ Songs.TRACK_13, "9e3a3fd6-34d9-46c4-8406-c4d0e5456484" },
		{ Songs.TRACK_14, "31d4590c-e03d-44f8-b548-ab1895d3a6c8" },
		{ Songs.NONE, "None" }
	};

	/// <summary>
	/// getUnlocked treats any value above LOCKED as unlocked, so every non-negative stored value
	/// counts as unlocked.
	/// </summary>
	private const int UNLOCKED = 0;
	private const int LOCKED = -1;

	private void Awake()
	{
		refreshSongInfo ();
	}

	/// <summary>
	/// Writes LOCKED for all fourteen songs. PlayerPrefs.GetInt returns 0 for a key that was never
	/// written, and 0 equals UNLOCKED, so until this runs every song reads as unlocked.
	/// </summary>
	public static void firstTimeSetup()
	{
		for (int i = 0; i < 14; i++) {
			PlayerPrefs.SetInt (levelGUIDs [indexToEnum [i]], LOCKED);
		}
	}

	/// <summary>
	/// Reads the cached slot rather than PlayerPrefs, so the result reflects storage only as of the
	/// last refreshSongInfo.
	/// </summary>
	public static bool getUnlocked(int i)
	{
		int val = (int)songInfo [indexToEnum [i]] [4];

		return (val > LOCKED);
	}

	public static string getFeaturing(int i)
	{
		return (string)songInfo [indexToEnum [i]] [1]; 
	}

	public static string getProduced(int i)
	{
		return (string)songInfo [indexToEnum [i]] [2]; 
	}

	public static string getTime(int i)
	{
		return (string)songInfo [indexToEnum [i]] [3];
	}

	public static string getName(int i)
	{
		// Position 13 (TRACK_14) shows "??????" until GameManager.HasBeatenTheGame() returns true;
		// the Songs overload applies the same rule.
		if (i == 13 && !GameManager.HasBeatenTheGame ()) {
			return "??????";
		} else {
			return (string)songInfo [indexToEnum [i]] [0]; 
		}
	}

	public static bool getUnlocked(Songs song)
	{
		int val = (int)songInfo [song] [4];

		return (val > LOCKED);
	}

	public static string getFeaturing(Songs song)
	{
		return (string)songInfo [song] [1]; 
	}

	public static string getProduced(Songs song)
	{
		return (string)songInfo [song] [2]; 
	}

	public static string getTime(Songs song)
	{
		return (string)songInfo [song] [3];
	}

	public static string getName(Songs song)
	{
		if (song == Songs.TRACK_14 && !GameManager.HasBeatenTheGame()) {
			return "??????";
		} else {
			return (string)songInfo [song] [0]; 
		}
	}

	public static int getNumberUnlockedNear(int i)
	{
		return getNumberUnlockedNear (indexToEnum [i]);
	}

	/// <summary>
	/// Counts the unlocked songs among the three slots in the song's group, giving 0 to 3. For
	/// example, TRACK_06 maps to row 1 (TRACK_05, TRACK_06, TRACK_07); with only TRACK_05 and
	/// TRACK_07 unlocked, the result is 2.
	/// </summary>
	public static int getNumberUnlockedNear(Songs level)
	{
		int group = groupLookupTable [level];
		int number = 0;

		number += (getUnlocked (levelGroups [group, 0]) ? 1 : 0);
		number += (getUnlocked (levelGroups [group, 1]) ? 1 : 0);
		number += (getUnlocked (levelGroups [group, 2]) ? 1 : 0);

		return number;
	}

	/// <summary>
	/// Build indices pair up onto group rows: 2 or 3 gives 0, 4 or 5 gives 1, 6 or 7 gives 2, and 8
	/// or 9 gives 3; any other scene gives -1.
	/// </summary>
	public static int getLevel()
	{
		int i = SceneManager.GetActiveScene ().buildIndex;

		switch (i) {
		case 2:
		case 3:
			i = 0;
			break;
		case 4:
		case 5:
			i = 1;
			break;
		case 6:
		case 7:
			i = 2;
			break;
		case 8:
		case 9:
			i = 3;
			break;
		default:
			i = -1;
			break;
		}

		return i;
	}

	public static int getUnlockedNearInCurrentLevel()
	{
		int lvl = getLevel ();

		// Passes the row's first song, so the count covers that level's whole group.
		return getNumberUnlockedNear (levelGroups [lvl, 0]);
	}

	public static int getUnlockedNearInCustomLevel(int i)
	{
		return getNumberUnlockedNear (levelGroups [i, 0]);
	}

	public static int getIndex(Songs level)
	{
		return enumToIndex [level];
	}

	public static void unlockSong(int i)
	{
		unlockSong (indexToEnum [i]);

	}

	public static void unlockSong(Songs level)
	{
		// Writes UNLOCKED only when the cache says the song is locked, then always refreshes so
		// the cache matches storage.
		if (!getUnlocked(level)) {
			PlayerPrefs.SetInt (levelGUIDs [level], UNLOCKED);
		}

		refreshSongInfo ();
	}

	public static int getNumberOfUnlocked()
	{
		int num = 0;

		for (int i = 0; i < songInfo.Count; i++) {
			if (getUnlocked (i)) {
				num++;
			}
		}

		return num;
	}

	public static void unlockRandom(int amount)
	{
		int c = 0;

		// Int Range excludes its upper bound, so positions run 0 to 13. Draws that land on
		// unlocked songs are retried. The all-unlocked check ends the loop when fewer locked songs
		// remain than requested: asking for 3 with one song locked unlocks that one and stops.
		while (c < amount && getNumberOfUnlocked() != songInfo.Count) {
			int i = UnityEngine.Random.Range (0, songInfo.Count);

			if (!getUnlocked (i)) {
				unlockSong (i);
				c++;
			}
		}
	}

	public static void unlockAll()
	{
		for (int i = 0; i < songInfo.Count; i++) {
			if (!getUnlocked (i)) {
				unlockSong (i);
			}
		}
	}


	/// <summary>
	/// A missing key reads as 0, which counts as unlocked.
	/// </summary>
	public static void refreshSongInfo()
	{
		for (int i = 0; i < indexToEnum.Count; i++) {
			Songs level = indexToEnum [i];
			string guid = levelGUIDs [level];
			songInfo [level] [4] = PlayerPrefs.GetInt (guid);
		}
	}

	/// <summary>
	/// Play is allowed once Score.getPinecones() reaches 100 or more.
	/// </summary>
	public static bool canPlay()
	{
		return (Score.getPinecones () >= 100);
	}

	public void testMet()
	{
		unlockRandom (1);
		refreshSongInfo ();
	}
}
