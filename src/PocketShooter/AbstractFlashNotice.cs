/*
 * Base behaviour for a timed notice. Execute starts a coroutine that waits WAIT_BEFORE_MINIMIZE
 * seconds and then raises OnNoticeMinimize, and Update forwards each frame to the overridable
 * DoUpdate.
 */
using System;
using System.Collections;

using UnityEngine;

namespace PocketShooter
{
  abstract public class AbstractFlashNotice : MonoBehaviour
  {
    public float WAIT_BEFORE_MINIMIZE = 1.0f;

    public bool Interruptable = true;

    /// <summary>
    /// Both callbacks start as empty delegates, so they can be invoked without a null check.
    /// </summary>
    public Action<AbstractFlashNotice> OnNoticeDisappear = delegate { };
    public Action<AbstractFlashNotice> OnNoticeMinimize = delegate { };

    virtual public void Execute()
    {
      StartCoroutine(MinimizeNotice());
    }

    virtual protected void DoUpdate()
    {
    }

    public void Update()
    {
      DoUpdate();
    }

    virtual protected IEnumerator MinimizeNotice()
    {
      yield return new WaitForSeconds(WAIT_BEFORE_MINIMIZE);
      OnNoticeMinimize(this);
    }
  }
}
