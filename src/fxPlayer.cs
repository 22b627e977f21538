/*
 * Routes sound playback through a pool of channel objects that are the children of this object.
 * Start counts the children, stores them in the static canal array and stores each child's
 * fxPlayerCanal in sCanal at the same index. The static Play, PlayLoop and stop methods then work
 * on those shared arrays, so Start must run before they are called. A shared cursor, _audioIndex,
 * picks the next channel to try and moves past the one that took a clip. Awake keeps the object
 * through scene loads so the pool stays in place.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class fxPlayer : MonoBehaviour
{
    [NonSerialized]
    public static Transform[] canal;
    [NonSerialized]
    public static fxPlayerCanal[] sCanal;

    [NonSerialized]
    private static int _audioIndex;

    public virtual void Awake()
    {
        // Without this, a scene change would destroy the channel children that the static arrays
        // still point to.
        DontDestroyOnLoad(transform.gameObject);
    }

    public virtual void ChangeLayersRecursively(Transform trans, string name)
    {
    }

    public virtual void Start()
    {
        transform.position = new Vector3(0, 0, 0);
        int index = 0;
        Transform child = null;
        int count = 0;
        // The first pass only counts children so that canal can be sized exactly; the child it
        // reads is not kept.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is Transform))
            {
                current = RuntimeServices.Coerce(current, typeof(Transform));
            }
            child = (Transform)current;
            count++;
        }
        canal = new Transform[count];
        // The second pass fills canal in the same order as the count, so three children give
        // canal[0], canal[1] and canal[2].
        IEnumerator childEnumerator = UnityRuntimeServices.GetEnumerator(transform);
        while (childEnumerator.MoveNext())
        {
            object current = childEnumerator.Current;
            if (!(current is Transform))
            {
                current = RuntimeServices.Coerce(current, typeof(Transform));
            }
            child = (Transform)current;
            canal[index] = child;
            UnityRuntimeServices.Update(childEnumerator, child);
            index++;
        }
        sCanal = new fxPlayerCanal[canal.Length];
        index = 0;
        while (index < canal.Length)
        {
            // Each child is expected to carry fxPlayerCanal; GetComponent returns null for a child
            // that has none.
            sCanal[index] = canal[index].gameObject.GetComponent<fxPlayerCanal>();
            index++;
        }
    }

    public static void Play(AudioClip _clip)
    {
        // The null argument binds to the Transform overload, because a float parameter cannot take
        // null.
        Play(_clip, null);
    }

    public static void Play(AudioClip _clip, float pos)
    {
        // Tries channels in turn from the last position until one accepts the clip. If none
        // accepts in a full round, the channel at the cursor is stopped and takes it. Indices 0 to
        // 15 are hard-coded, so at least 16 channels must exist in sCanal.
        int tries = 0;
        while (!sCanal[_audioIndex].Play(_clip, pos))
        {
            _audioIndex++;
            if (_audioIndex > 15)
            {
                _audioIndex = 0;
            }
            if (++tries > 15) sCanal[_audioIndex].StopLoop();
        }
        // Moving past the channel just used makes the next call start at the following one; from
        // 15 the cursor wraps to 0.
        _audioIndex++;
        if (_audioIndex > 15)
        {
            _audioIndex = 0;
        }
    }

    public static void Play(AudioClip _clip, Transform trans)
    {
        int tries = 0;
        // The search is the same as in the float overload, but the Transform is passed on to the
        // channel.
        while (!sCanal[_audioIndex].Play(_clip, trans))
        {
            _audioIndex++;
            if (_audioIndex > 15)
            {
                _audioIndex = 0;
            }
            if (++tries > 15) sCanal[_audioIndex].StopLoop();
        }
        _audioIndex++;
        if (_audioIndex > 15)
        {
            _audioIndex = 0;
        }
    }

    public static int PlayLoop(AudioClip _clip)
    {
        return PlayLoop(_clip, null);
    }

    public static int PlayLoop(AudioClip _clip, Transform trans)
    {
        int tries = 0;
        while (!sCanal[_audioIndex].PlayLoop(_clip, trans))
        {
            _audioIndex++;
            if (_audioIndex > 15)
            {
                _audioIndex = 0;
            }
            if (++tries > 15) sCanal[_audioIndex].StopLoop();
        }
        // The returned index is the channel holding the loop; pass it to StopLoop(int) to end that
        // loop.
        int audioIndex = _audioIndex;
        _audioIndex++;
        if (_audioIndex > 15)
        {
            _audioIndex = 0;
        }
        return audioIndex;
    }

    public static void StopLoop(int n)
    {
        // n should be an index returned by PlayLoop, from 0 up to the channel count minus one.
        sCanal[n].StopLoop();
    }

    public static void StopAll()
    {
        // canal stays null until Start has run, so before that there are no channels to stop.
        if (canal != null)
        {
            int index = 0;
            while (index < canal.Length)
            {
                sCanal[index].StopLoop();
                index++;
            }
        }
    }
}
