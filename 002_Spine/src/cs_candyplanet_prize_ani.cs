/*
 * Shows a prize icon whose frame, background tint and bomb tint all follow one index, and whose
 * scale follows a size level. ChangeFrame applies all of these. With bAnimSceneTest on, Update
 * calls it whenever setFrame in the inspector differs from the last frame applied, as a preview.
 */
using UnityEngine;

public class cs_candyplanet_prize_ani : MonoBehaviour {

    public bool bAnimSceneTest = false;
    /// <summary>
    /// Last frame applied by the test path. It starts at 4, the same as the setFrame default, so
    /// nothing changes until setFrame is edited.
    /// </summary>
    private int _nowFrame = 4;

    public SpriteRenderer spriteBomb;

    public IconSprite IconBright;
    public IconSprite IconDark;

    public SpriteRenderer spriteBack;

    public int setFrame = 4;


	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Size 1 scales to 0.334, size 2 to 0.67 and size 3 to full size; other values keep the
    /// current scale. Both icons get the same frame.
    /// </summary>
    public void ChangeFrame(int frameID, int size = 1)
    {
        IconBright.SetFrame(frameID);
        IconDark.SetFrame(frameID);

        changeBackColor(frameID);
        changeBombColor(frameID);

        if (size==1)
        {//只比盤 大一點
            transform.localScale = new Vector3(0.334f, 0.334f, 1.0f);
        }
        else if (size == 2)
        {
            transform.localScale = new Vector3(0.67f, 0.67f, 1.0f);
        }
        else if (size == 3)
        {
            transform.localScale = Vector3.one;
        }
    }

	// Update is called once per frame
	void Update () {
        if (bAnimSceneTest)
        {
            if (_nowFrame != setFrame)
            {
                _nowFrame = setFrame;
                ChangeFrame(_nowFrame);
            }
        }
	}

    /// <summary>
    /// Indexes 4 to 9 map to fixed tints and any other index to white; the sprite's current alpha
    /// is kept.
    /// </summary>
    private void changeBackColor(int colorIndex)
    {
        float R = 1;
        float G = 1;
        float B = 1;

        float alpha = spriteBack.color.a;

        switch (colorIndex)
        {
            case 4://紅
                R = 1f;
                G = 0f;
                B = 0f;
                break;
            case 5://紅
                R = 1f;
                G = 0f;
                B = 200f/255f;
                break;
            case 6://橘
                R = 1f;
                G = 150 / 255f;
                B = 0;
                break;
            case 7://綠
                R = 0f;
                G = 188f/255f;
                B = 22f/255f;
                break;
            case 8://藍
                R = 0f;
                G = 200f/255f;
                B = 1f;
                break;
            case 9://紫
                R = 150 / 255f;
                G = 0f;
                B = 1f;
                break;
        }

        spriteBack.color = new Color(R,G,B, alpha);

    }

    /// <summary>
    /// Uses the same index range as the background but with lighter tints, and keeps the bomb
    /// sprite's current alpha.
    /// </summary>
    private void changeBombColor(int colorIndex)
    {
        float R = 1;
        float G = 1;
        float B = 1;
        float alfa = spriteBomb.color.a;

        switch (colorIndex)
        {
            case 4://紅
                R = 255f/255f;
                G = 170f/255f;
                B = 170f/255f;
                break;

            case 5://紅
                R = 1f;
                G = 150f / 255f;
                B = 220f / 255f;
                break;

            case 6://橘
                R = 1f;
                G = 210f / 255f;
                B = 120f / 255f;
                break;

            case 7://綠
                R = 150f / 255f;
                G = 1f;
                B = 140f / 255f;
                break;

            case 8://藍
                R = 70f / 255f;
                G = 220f / 255f;
                B = 1f;
                break;

            case 9://紫
                R = 110f / 255f;
                G = 80f / 255f;
                B = 1f;
                break;

        }

        spriteBomb.color = new Color(R, G, B, alfa);
    }
}
