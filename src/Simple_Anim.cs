/*
 * Runs looping scale and rotation animations on an object, chosen each frame in Update by the
 * GameObject's tag, and gives hover and press feedback through the mouse handlers. Each animation
 * adds Time.deltaTime to its own timer field and picks a phase by the time window the timer is in.
 * When the timer leaves every window, it is reset. Scale steps multiply the current scale once per
 * frame, so their speed follows the frame rate. The mouse handlers set localScale outright, and
 * the next Update animates on from that value.
 */
using System;
using System.Collections;
using UnityEngine;

public class Simple_Anim : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so when several objects carry this component it holds whichever ran Start
    /// last.
    /// </summary>
    public static Simple_Anim instance;

    /// <summary>
    /// timer drives SelfScale, timer1 SingleDirSelfScale, timer2 SlowlySelfScale, timer3
    /// Left_Right_Rotate, timer4 Up_Down_Rotate and timer5 Slowly_LR_UD_Scale; each holds seconds
    /// accumulated from Time.deltaTime.
    /// </summary>
    private float timer = 0f;

    private float timer1 = 0f;

    private float timer2 = 0f;

    private float timer3 = 0f;

    private float timer4 = 0f;

    private float timer5 = 0f;

    /// <summary>
    /// Per-frame fractions of the current scale: 0.015 grows the scale by 1.5% each frame.
    /// </summary>
    private float scaleSpeed = 0.015f;

    private float scaleSpeed1 = 0.005f;

    private float scaleSpeed2 = 0.0009f;

    private float scaleSpeed3 = 0.0012f;

    private void Start()
    {
        instance = this;
    }

    private void Update()
    {
        // A GameObject has one tag, so at most one of these branches runs for a given object.
        if (base.tag == "Title")
        {
            this.SlowlySelfScale();
        }
        if (base.tag == "ButtonOK")
        {
            this.Slowly_LR_UD_Scale();
        }
        if (base.tag == "PlayBtn")
        {
            this.SingleDirSelfScale();
        }
        if (base.tag == "GiftPackage")
        {
            // A new Up_Down_Rotate coroutine is started on every frame with this tag; each one
            // waits three seconds and then applies a single step.
            StartCoroutine(this.Up_Down_Rotate());
        }
        // The purchase button pulses only while GlobelValue.GetNoTest is true.
        if (base.tag == "ButtonPurchase" && GlobelValue.GetNoTest)
        {
            this.SelfScale();
        }
    }

    private void OnMouseEnter()
    {
        // Unity sends these mouse events only to objects with a Collider: hover gives 1.2, press
        // 0.8, release back to 1.2 and leaving resets to 1.
        base.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }

    private void OnMouseDown()
    {
        base.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    private void OnMouseUp()
    {
        base.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }

    private void OnMouseExit()
    {
        base.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    private void SelfScale()
    {
        this.timer += Time.deltaTime;
        // The object grows for 0.1 s and shrinks for 0.1 s, then the timer resets. At 60 fps it
        // gets about 6 growth frames, 1.015^6 ≈ 1.093. Shrinking by 0.985 does not exactly undo
        // growing by 1.015 (1.015 × 0.985 = 0.999775), so the clamp below catches the drift under
        // 1.
        if (this.timer > 0f && this.timer <= 0.1f)
        {
            this.transform.localScale += this.transform.localScale * this.scaleSpeed;
        }
        else if (this.timer > 0.1f && this.timer <= 0.2f)
        {
            this.transform.localScale -= this.transform.localScale * this.scaleSpeed;
            // Only x is tested, but all three axes are reset to 1.
            if (this.transform.localScale.x < 1f)
            {
                this.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        else
        {
            this.timer = 0f;
        }
    }

    private void SingleDirSelfScale()
    {
        this.timer1 += Time.deltaTime;
        // Four 0.5 s phases: stretch x, restore x, stretch y, restore y. At 60 fps, 30 frames of
        // 0.5% give 1.005^30 ≈ 1.16, so the 1.15 cap is reached near the end of a stretch.
        if (this.timer1 > 0f && this.timer1 <= 0.5f)
        {
            this.transform.localScale += new Vector3(this.transform.localScale.x * this.scaleSpeed1, 0f, 0f);
            if (this.transform.localScale.x > 1.15f)
            {
                // The cap also resets y and z to 1, not just x.
                this.transform.localScale = new Vector3(1.15f, 1f, 1f);
            }
        }
        else if (this.timer1 > 0.5f && this.timer1 <= 1f)
        {
            this.transform.localScale -= new Vector3(this.transform.localScale.x * this.scaleSpeed1, 0f, 0f);
            if (this.transform.localScale.x < 1f)
            {
                this.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        else if (this.timer1 > 1f && this.timer1 <= 1.5f)
        {
            this.transform.localScale += new Vector3(0f, this.transform.localScale.y * this.scaleSpeed1, 0f);
            if (this.transform.localScale.y > 1.15f)
            {
                this.transform.localScale = new Vector3(1f, 1.15f, 1f);
            }
        }
        else if (this.timer1 > 1.5f && this.timer1 <= 2f)
        {
            this.transform.localScale -= new Vector3(0f, this.transform.localScale.y * this.scaleSpeed1, 0f);
            if (this.transform.localScale.y < 1f)
            {
                this.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        else
        {
            this.timer1 = 0f;
        }
    }

    private void SlowlySelfScale()
    {
        this.timer2 += Time.deltaTime;
        // timer2 starts at 0, below the 3 s window, so it falls to the last two branches. If x is
        // under 250, the scale snaps to (250, 135, 1); on the next frame timer2 jumps to 3. The
        // cycle is then 1.5 s of growth and 1.5 s of shrinking at 0.09% per frame. After 6 s the
        // snap and jump back to 3 repeat.
        if (this.timer2 >= 3.0 && this.timer2 < 4.5)
        {
            this.transform.localScale += this.transform.localScale * this.scaleSpeed2;
        }
        else if (this.timer2 >= 4.5 && this.timer2 < 6.0)
        {
            this.transform.localScale -= this.transform.localScale * this.scaleSpeed2;
        }
        else if (this.transform.localScale.x < 250f)
        {
            this.transform.localScale = new Vector3(250f, 135f, 1f);
        }
        else
        {
            this.timer2 = 3f;
        }
    }

    /// <summary>
    /// Each run waits 3 s and then applies one step picked by timer3. The steps swing ±300 degrees
    /// per second about world Z in windows of 0.1–0.2 s, then hold zero rotation until a random
    /// bound and reset.
    /// </summary>
    private IEnumerator Left_Right_Rotate()
    {
        yield return new WaitForSeconds(3f);
        this.timer3 += Time.deltaTime;
        if (this.timer3 == 0f)
        {
            base.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }
        if (this.timer3 > 0f && this.timer3 <= 0.1f)
        {
            base.transform.Rotate(0f, 0f, -300f * Time.deltaTime, Space.World);
        }
        else if (this.timer3 > 0.1f && this.timer3 <= 0.3f)
        {
            base.transform.Rotate(0f, 0f, 300f * Time.deltaTime, Space.World);
        }
        else if (this.timer3 > 0.3f && this.timer3 <= 0.5f)
        {
            base.transform.Rotate(0f, 0f, -300f * Time.deltaTime, Space.World);
        }
        else if (this.timer3 > 0.5f && this.timer3 <= 0.7f)
        {
            base.transform.Rotate(0f, 0f, 300f * Time.deltaTime, Space.World);
        }
        else if (this.timer3 > 0.7f && this.timer3 <= 0.9f)
        {
            base.transform.Rotate(0f, 0f, -300f * Time.deltaTime, Space.World);
        }
        else if (this.timer3 > 0.9 && this.timer3 <= 1.1f)
        {
            base.transform.Rotate(0f, 0f, 300f * Time.deltaTime, Space.World);
        }
        else if (this.timer3 > 1.1f && this.timer3 <= 1.2f)
        {
            base.transform.Rotate(0f, 0f, -300f * Time.deltaTime, Space.World);
        }
        else if (this.timer3 > 1.2 && this.timer3 <= UnityEngine.Random.Range(5, 20))
        {
            base.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            yield return null;
        }
        else
        {
            this.timer3 = 0f;
        }
    }

    /// <summary>
    /// Same pattern as Left_Right_Rotate, but at ±120 degrees per second. Over 0.2 s that is about
    /// a 24 degree swing. Rotation is held at zero until timer4 passes 6 s.
    /// </summary>
    private IEnumerator Up_Down_Rotate()
    {
        yield return new WaitForSeconds(3f);
        this.timer4 += Time.deltaTime;
        if (this.timer4 == 0f)
        {
            base.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }
        if (this.timer4 > 0f && this.timer4 <= 0.2f)
        {
            base.transform.Rotate(0f, 0f, -120f * Time.deltaTime, Space.World);
        }
        else if (this.timer4 > 0.2f && this.timer4 <= 0.4f)
        {
            base.transform.Rotate(0f, 0f, 120f * Time.deltaTime, Space.World);
        }
        else if (this.timer4 > 0.4f && this.timer4 <= 0.6f)
        {
            base.transform.Rotate(0f, 0f, -120f * Time.deltaTime, Space.World);
        }
        else if (this.timer4 > 0.6f && this.timer4 <= 0.8f)
        {
            base.transform.Rotate(0f, 0f, 120f * Time.deltaTime, Space.World);
        }
        else if (this.timer4 > 0.8f && this.timer4 <= 6f)
        {
            base.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            yield return null;
        }
        else
        {
            this.timer4 = 0f;
        }
    }

    private void Slowly_LR_UD_Scale()
    {
        this.timer5 += Time.deltaTime;
        // Four 1.5 s phases at 0.12% per frame: grow x, shrink x, grow y, shrink y. A grow and
        // shrink pair multiplies by 1.0012 × 0.9988 ≈ 0.9999986, so the axis ends slightly smaller
        // than it started.
        if (this.timer5 >= 0.0 && this.timer5 < 1.5)
        {
            this.transform.localScale += new Vector3(this.transform.localScale.x * this.scaleSpeed3, 0f, 0f);
        }
        else if (this.timer5 >= 1.5 && this.timer5 < 3.0)
        {
            this.transform.localScale -= new Vector3(this.transform.localScale.x * this.scaleSpeed3, 0f, 0f);
        }
        else if (this.timer5 >= 3.0 && this.timer5 < 4.5)
        {
            this.transform.localScale += new Vector3(0f, this.transform.localScale.y * this.scaleSpeed3, 0f);
        }
        else if (this.timer5 >= 4.5 && this.timer5 < 6.0)
        {
            this.transform.localScale -= new Vector3(0f, this.transform.localScale.y * this.scaleSpeed3, 0f);
        }
        else if (this.transform.localScale.x < 1f)
        {
            this.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            this.timer5 = 0f;
        }
    }
}
