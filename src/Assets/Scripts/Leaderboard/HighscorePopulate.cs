/*
 * Fills a fixed set of rank, name and score rows from a highscore list and sets the current
 * month's name. Enabling the object loads the weekly list, and the buttons load the all-time or
 * monthly lists. Every load turns on the loading state, waits for the matching Highscore
 * coroutine, and then fills the rows, which turns loading off again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HighscorePopulate : MonoBehaviour {

    [System.Serializable]
    private struct HighscoreListing {
        public Text rank;
        public Text name;
        public Text score;
    }

    [SerializeField] private RectTransform contentBox;
    [SerializeField] private Text monthText;
    [SerializeField] private HighscoreListing[] listings;
    [SerializeField] private GameObject disableOnLoading;
    [SerializeField] private GameObject enableOnLoading;

    private bool _loading;

    /// <summary>
    /// Setting this shows enableOnLoading and hides disableOnLoading, or the reverse. A null object
    /// is skipped.
    /// </summary>
    private bool loading {
        get { return _loading; }
        set {
            _loading = value;
            if (enableOnLoading != null)
                enableOnLoading.SetActive(value);
            if (disableOnLoading != null)
                disableOnLoading.SetActive(!value);
        }
    }

    private void OnEnable () {
        populateWeek();
        setMonth();
    }

    public void populateAllTime () {
        StartCoroutine(populateAllTimeEnum());
    }

    public void populateWeek () {
        StartCoroutine(populateWeekEnum());
    }

    public void populateMonth () {
        StartCoroutine(populateMonthEnum());
    }

    private IEnumerator populateAllTimeEnum () {
        loading = true;
        CoroutineWithData coroutine = new CoroutineWithData(this,Highscore.getAllTime());
        yield return coroutine.coroutine;
        // A failed fetch gives a null result, and the null-conditional passes null on, which
        // leaves every row dashed.
        populateListings((coroutine.result as HighscoreResponse)?.scores);
    }
    private IEnumerator populateWeekEnum () {
        loading = true;
        CoroutineWithData coroutine = new CoroutineWithData(this,Highscore.getWeek());
        yield return coroutine.coroutine;
        populateListings((coroutine.result as HighscoreResponse)?.scores);
    }

    private IEnumerator populateMonthEnum () {
        loading = true;
        CoroutineWithData coroutine = new CoroutineWithData(this,Highscore.getMonth());
        yield return coroutine.coroutine;
        populateListings((coroutine.result as HighscoreResponse)?.scores);
    }


    private void populateListings (HighscoreEntry[] entries) {
        // Moves the scrolled content back to the top by zeroing its y position.
        contentBox.localPosition = new Vector3(contentBox.localPosition.x,0,contentBox.localPosition.z);
        int i = 0;
        // Only min(entry count, row count) rows are filled. For example, 3 entries with 5 rows
        // fill #1 to #3.
        for (; i < Mathf.Min(entries == null ? 0 : entries.Length,listings.Length); i++) {
            listings[i].rank.text = "#"+(i+1);
            listings[i].name.text = entries[i].name;
            listings[i].score.text = string.Empty+entries[i].score;
        }

        // The remaining rows, here rows 4 and 5, show placeholder dashes.
        for (; i < listings.Length; i++) {
            listings[i].rank.text = "--";
            listings[i].name.text = "-------------";
            listings[i].score.text = "-------------";
        }

        loading = false;
    }

    public void setMonth () {
        int month = System.DateTime.Now.Month;
        monthText.text = getMonth(month);
    }

    /// <summary>
    /// Months 1 to 12 map to English names. Any other value gives an empty string.
    /// </summary>
    private string getMonth (int i) {
        switch (i) {
            case 1:
                return "January";
            case 2:
                return "February";
            case 3:
                return "March";
            case 4:
                return "April";
            case 5:
                return "May";
            case 6:
                return "June";
            case 7:
                return "July";
            case 8:
                return "August";
            case 9:
                return "September";
            case 10:
                return "October";
            case 11:
                return "November";
            case 12:
                return "December";
            default:
                return string.Empty;
        }
    }
}
