/*
 * Animates the goddess character frame by frame from sprite sequences loaded out of Resources.
 * initIn builds the sprite object and loads every sequence. The public pose methods (stand, run,
 * step, leap, the three climbs, stomp) then pick a sequence, its frame rate, whether it loops and
 * which frame plays the heel sound. Update advances frames on accumulated time and plays the heel
 * sound. During the middle climb sequence it also moves the view along climb2Positions. During
 * step and leap it shifts the sprite vertically per frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoddessView : View
{

    Sprite[] standSprites;
    Sprite[] fallSprites;
    Sprite[] runSprites;
    Sprite[] stepSprites;
    Sprite[] leapSprites;
    Sprite[] climbSprites1;
    Sprite[] climbSprites2;
    Sprite[] climbSprites3;
    Sprite[] stompSprites;

    Sprite[] currentSprites;

    SpriteRenderer sp;

    AudioClip heelClip;

    /// <summary>
    /// Frame index that triggers Sound.PlayHeel; -2 can never equal frameIndex, which is -1 or a
    /// valid index, so it means no heel sound.
    /// </summary>
    int heelIdx = -2;

    /// <summary>
    /// When false the sequence plays once and Update holds it on its last frame.
    /// </summary>
    bool recycle = true;
    public float animSpeed = 10f;
    /// <summary>
    /// Seconds per frame, derived as 1/animSpeed only inside ChangeCurSpritesTo; for example
    /// animSpeed 12 gives about 0.083 s.
    /// </summary>
    float animTimeInterval;
    int animLength;

    float animTimer;
    /// <summary>
    /// -1 means no frame of the current sequence has been reached yet; the next tick moves it to 0.
    /// </summary>
    int frameIndex = -1;

    /// <summary>
    /// Set by ResetFrameIdx and consumed by Update only once the run sequence is current.
    /// </summary>
    bool resetFrameIndexBeforeRun;

    /// <summary>
    /// Per-frame positions for climbSprites2, indexed by frame; the interpolation before the first
    /// frame reads entry 0.
    /// </summary>
    public Vector2[] climb2Positions = new Vector2[] { };

    public override void Awake()
    {
        base.Awake();

    }

    public void initIn(View parent)
    {

        SetParent(parent);

        AddCollider();

        AddSpriteObject(Resources.Load<Sprite>("Sprites/Goddess/run7"));

        sp = this.gameObject.GetComponent<SpriteRenderer>();

        InitSprites();

        InitHeelClip();

        // Starts on the standing loop but at the default animSpeed of 10, not the 8 that stand()
        // uses.
        ChangeCurSpritesTo(standSprites);
    }

    void InitSprites()
    {

        standSprites = ReadSprites(new string[] { "stand1", "stand2", "stand3", "stand4", "stand5", "stand6", "stand7", "stand8", "stand9" });

        fallSprites = ReadSprites(new string[] { "fall1", "fall2", "fall3", "fall4", "fall5", "fall6", "fall7", "fall8" });

        runSprites = ReadSprites(new string[] { "run1", "run2", "run3", "run4", "run5", "run6", "run7", "run8" });

        // Reuses run frames, with run3 twice, to make a 6-frame step.
        stepSprites = ReadSprites(new string[] { "run1", "run2", "run3", "run3", "run5", "run7" });

        // run3 is listed five times so the leap holds its airborne pose; 11 frames in total.
        leapSprites = ReadSprites(new string[] { "run1", "run2", "run3", "run3", "run3", "run3", "run3", "run4", "run5", "run6", "run7" });

        climbSprites1 = ReadSprites(new string[] { "climb1", "climb2", "climb3", "climb4", "climb5", "climb6" });

        climbSprites2 = ReadSprites(new string[] { "climb7", "climb8", "climb9", "climb10", "climb11", "climb12", "climb13", "climb14", "climb15", "climb16" });

        climbSprites3 = ReadSprites(new string[] { "climb17", "climb18", "climb19", "climb20", "climb21", "climb22", "climb23", "climb24", "climb25", "climb26" });

        stompSprites = ReadSprites(new string[] { "stomp1", "stomp2", "stomp3", "stomp4", "stomp5", "stomp6", "stomp7", "stomp8", "stomp9" });
    }
    /// <summary>
    /// Loads each name under Sprites/Goddess in the given order, so repeated names yield repeated
    /// entries; a name Resources cannot find yields a null entry.
    /// </summary>
    Sprite[] ReadSprites(string[] spNames)
    {
        var res = new List<Sprite>();
        foreach (var nm in spNames)
        {
            res.Add(Resources.Load<Sprite>("Sprites/Goddess/" + nm));
        }
        return res.ToArray();
    }

    void InitHeelClip()
    {
        heelClip = Resources.Load<AudioClip>("Audio/SE/heel");
    }

    void Update()
    {
        animTimer += Time.deltaTime;


        // A ResetFrameIdx call made before run() only takes effect on the first Update after run
        // is current, restarting that loop from frame 0.
        if (currentSprites == runSprites && resetFrameIndexBeforeRun)
        {
            frameIndex = -1;
            resetFrameIndexBeforeRun = false;
        }

        // Non-looping sequences stop at their last frame; zeroing the timer keeps time from piling
        // up while held.
        if (!recycle && frameIndex >= animLength - 1)
        {
            animTimer = 0;
            return;
        }

        // At most one frame advances per Update. Subtracting rather than zeroing keeps the
        // leftover: with an interval of 0.1 and a timer of 0.13, one frame advances and 0.03
        // carries over.
        if (animTimer > animTimeInterval)
        {

            animTimer -= animTimeInterval;
            frameIndex += 1;
            // Wraps looping sequences (run frame 7 + 1 becomes 0). It also keeps the index in
            // range when a pose method switches sequence without resetting frameIndex.
            frameIndex = frameIndex % animLength;

            SetSprite(currentSprites[frameIndex]);

            // On each frame change the view snaps to that frame's exact climb position.
            if (currentSprites == climbSprites2 && frameIndex < climb2Positions.Length)
            {
                var p = climb2Positions[frameIndex];
                ResetPosition(p.x, p.y);
            }

            if (frameIndex == heelIdx)
            {
                Sound.PlayHeel();
            }

            // climb3 also sets heelIdx 3, so it sounds the heel on both frames 3 and 4.
            if (frameIndex == 4 && currentSprites == climbSprites3)
            {
                Sound.PlayHeel();
            }

        }
        else
        {
            // Between frame ticks of the middle climb, the position moves toward the next frame's
            // target by the fraction animTimer/animTimeInterval. Before frame 0 the start point is
            // the current X,Y, read again every Update. On the last frame there is no next target,
            // so the view stays put.
            if (currentSprites == climbSprites2)
            {
                if (frameIndex == -1)
                {
                    var p0 = new Vector2(X, Y);
                    var p3 = climb2Positions[0];

                    var v = p0 + (p3 - p0) * animTimer / animTimeInterval;
                    ResetPosition(v.x, v.y);

                }
                else if (frameIndex < climb2Positions.Length - 1)
                {
                    var p0 = climb2Positions[frameIndex];
                    var p3 = climb2Positions[frameIndex + 1];

                    var v = p0 + (p3 - p0) * animTimer / animTimeInterval;
                    ResetPosition(v.x, v.y);
                }
            }
        }

        // Step frames 0 and 4 get a vertical bias of 0.1·H and frames 1–3 get 0.2·H. Frame 5 and
        // the pre-start index -1 get none.
        if (currentSprites == stepSprites)
        {
            if (frameIndex == 0 || frameIndex == 4)
            {
                ResetSpriteBias(0, H * 0.1f);
            }
            else if (frameIndex >= 1 && frameIndex <= 3)
            {
                ResetSpriteBias(0, H * 0.2f);
            }
            else
            {
                ResetSpriteBias(0, 0);
            }
        }
        else if (currentSprites == leapSprites)
        {
            // Leap frames 0 and 7 get 0.05·H and frames 1–6 get 0.1·H; frames 8–10 return to zero.
            if (frameIndex == 0 || frameIndex == 7)
            {
                ResetSpriteBias(0, H * 0.05f);
            }
            else if (frameIndex >= 1 && frameIndex <= 6)
            {
                ResetSpriteBias(0, H * 0.1f);
            }
            else
            {
                ResetSpriteBias(0, 0);
            }
        }
        else
        {
            ResetSpriteBias(0, 0);
        }

    }

    /// <summary>
    /// Recomputes the interval from the current animSpeed, so callers must set animSpeed first. It
    /// leaves frameIndex and the timer untouched.
    /// </summary>
    public void ChangeCurSpritesTo(Sprite[] sprites)
    {
        currentSprites = sprites;
        animTimeInterval = 1f / animSpeed;
        animLength = currentSprites.Length;
    }

    public void stand()
    {
        animSpeed = 8f;
        recycle = true;
        heelIdx = -2;
        ChangeCurSpritesTo(standSprites);
    }

    public void fall()
    {
        animSpeed = 10f;
        recycle = true;
        heelIdx = -2;
        ChangeCurSpritesTo(fallSprites);
    }

    public void run()
    {

        animSpeed = 12f;
        recycle = true;
        heelIdx = 3;
        ChangeCurSpritesTo(runSprites);
    }

    public void ResetFrameIdx()
    {
        resetFrameIndexBeforeRun = true;
    }

    public void step()
    {
        frameIndex = -1;
        animSpeed = 16f;
        recycle = false;
        heelIdx = -2;
        ChangeCurSpritesTo(stepSprites);
        // Shows frame 0 at once. Because frameIndex is -1, the first tick shows frame 0 again
        // before moving on.
        SetSprite(currentSprites[0]);
    }
    public void leap()
    {
        frameIndex = -1;
        animSpeed = 18f;
        recycle = false;
        heelIdx = -2;
        ChangeCurSpritesTo(leapSprites);
        SetSprite(currentSprites[0]);

    }


    public void climb1()
    {
        frameIndex = -1;
        //duration 0.4
        recycle = false;
        heelIdx = -2;
        animSpeed = (int)(climbSprites1.Length / 0.4);
        ChangeCurSpritesTo(climbSprites1);
    }

    public void climb2(float duration)
    {
        frameIndex = -1;
        recycle = false;
        heelIdx = -2;
        // The rate is truncated to int. For 10 frames over 0.5 s it gives 20 fps (0.05 s per
        // frame); 0.3 s gives 33.33, cut to 33, so the climb lasts about 0.303 s.
        animSpeed = (int)(climbSprites2.Length / duration);
        ChangeCurSpritesTo(climbSprites2);
    }

    public void climb3(float duration)
    {
        frameIndex = -1;
        recycle = false;
        heelIdx = 3;
        animSpeed = (int)(climbSprites3.Length / duration);
        ChangeCurSpritesTo(climbSprites3);
    }

    public void stomp()
    {
        frameIndex = -1;
        animSpeed = 20f;
        recycle = false;
        // Stomp runs at 20 fps once and plays the heel sound on frame 5.
        heelIdx = 5;
        ChangeCurSpritesTo(stompSprites);
    }

    public override void ResetChildren()
    {
        base.ResetChildren();
    }

}
