// Stand-in for UnityEngine's Coroutine and yield instructions (WaitForSeconds, WaitForEndOfFrame).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal bool endOfFrame;
        internal int yieldFrame;
        internal float resumeTime;
        internal Coroutine waitCoroutine;
        internal AsyncOperation waitOperation;

        internal bool Ready =>
            waitCoroutine != null ? waitCoroutine.done
            : waitOperation != null ? waitOperation.isDone
            : Time.frameCount > yieldFrame && Time.time + 1e-4f >= resumeTime;

        internal void Step()
        {
            endOfFrame = false;
            waitCoroutine = null;
            waitOperation = null;
            resumeTime = 0f;
            while (!done && stack.Count > 0)
            {
                var top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish();
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                yieldFrame = Time.frameCount;
                switch (top.Current)
                {
                    case WaitForSeconds w:
                        resumeTime = Time.time + w.seconds;
                        return;
                    case WaitForEndOfFrame _:
                        endOfFrame = true;
                        return;
                    case Coroutine c:
                        waitCoroutine = c;
                        return;
                    case AsyncOperation op:
                        waitOperation = op;
                        return;
                    case IEnumerator nested:
                        stack.Push(nested);
                        continue;
                    default:
                        return;
                }
            }
            Finish();
        }

        internal void Finish()
        {
            done = true;
            Host.coroutines.Remove(this);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
