using UnityEngine;

public class playani : baseGuizi {
    public float time;

    public bool hasVoide;
    public string voideName;
    // Use this for initialization
    void Start () {
        // onOpen runs once, after time seconds. The optional sound plays right away at Start, not
        // when the timer fires.
        timerManager.GetInstance().addTimer(time, callbc);
        if (hasVoide)
        {
            audioManager.GetInstance().PlaySoundEffect("music/" + voideName);
        }
    }

    private void callbc(int id , object obj)
    {
        onOpen();
    }
    // Update is called once per frame
    void Update () {
	
	}
}
