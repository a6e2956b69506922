/*
 * Keeps this music object alive across scene loads. Each load raises Age and destroys
 * IntroBGM-tagged copies with a lower Age, so older copies survive; build index 3 destroys it.
 */
using UnityEngine;
public class IntroMusic : MonoBehaviour {

    [HideInInspector]
    public int Age;
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }
    void OnLevelWasLoaded(int level)
    {
        Age++;
        GameObject[] TitleBGM = GameObject.FindGameObjectsWithTag("IntroBGM");
        for (int i = 0; i < TitleBGM.Length; i++)
        {
            if (TitleBGM[i].GetComponent<IntroMusic>().Age < Age)
                Destroy(TitleBGM[i]);
        }
        if (level == 3)
        {
            Destroy(this.gameObject);
        }
    }
	void Update () {
	
	}
}
