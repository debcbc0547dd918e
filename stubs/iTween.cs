// Stand-in for iTween (a third-party tweening plug-in that is not here): the calls the game makes.
// Each tween is a component on its target that moves or scales it over the frames that follow;
// at the end it calls "oncomplete" by name on "oncompletetarget" (or the target).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only two ease types and two loop types exist here, where iTween has many more; iTween's
    /// default ease when none is given is easeOutExpo, not linear as Launch picks.
    /// </summary>
    public enum EaseType { linear, easeInOutExpo }
    public enum LoopType { none, pingPong }

    enum Kind { Move, Scale }

    Kind _kind;
    Vector3 _from;
    Vector3 _to;
    float _time;
    float _elapsed;
    EaseType _ease;
    LoopType _loop;
    bool _ignoreTimeScale;
    string _onComplete;
    GameObject _onCompleteTarget;
    bool _stopped;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.position;
        // iTween also accepts a Transform for "position"; this stub casts straight to Vector3.
        Vector3 to = (Vector3)args["position"];
        Launch(target, Kind.Move, from, to, args);
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.position;
        Launch(target, Kind.Move, from, from + (Vector3)args["amount"], args);
    }

    /// <summary>Called every frame: eases the object towards the position, covering the rest of
    /// the way in about "time" seconds.</summary>
    public static void MoveUpdate(GameObject target, Hashtable args)
    {
        Vector3 to = (Vector3)args["position"];
        float time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        float t = time > 0 ? Mathf.Clamp01(Time.deltaTime / time) : 1f;
        target.transform.position = Vector3.Lerp(target.transform.position, to, t);
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 to = target.transform.localScale;
        Vector3 from = (Vector3)args["scale"];
        target.transform.localScale = from;
        Launch(target, Kind.Scale, from, to, args);
    }

    public static void ScaleFrom(GameObject target, Vector3 scale, float time)
    {
        ScaleFrom(target, Hash("scale", scale, "time", time));
    }

    public static void ScaleBy(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.localScale;
        Launch(target, Kind.Scale, from, Vector3.Scale(from, (Vector3)args["amount"]), args);
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween._stopped = true;
            Destroy(tween);
        }
    }

    public static int Count(GameObject target)
    {
        int count = 0;
        foreach (iTween tween in target.GetComponents<iTween>())
            if (!tween._stopped) count++;
        return count;
    }

    /// <summary>
    /// Keys such as delay, islocal and oncompleteparams are honoured by iTween but ignored here.
    /// </summary>
    static void Launch(GameObject target, Kind kind, Vector3 from, Vector3 to, Hashtable args)
    {
        // A new tween of the same kind replaces the running one, as in iTween.
        foreach (iTween old in target.GetComponents<iTween>())
            if (old._kind == kind && !old._stopped) { old._stopped = true; Destroy(old); }

        iTween tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._from = from;
        tween._to = to;
        if (args.ContainsKey("speed"))
        {
            float speed = System.Convert.ToSingle(args["speed"]);
            tween._time = speed > 0 ? (to - from).magnitude / speed : 0f;
        }
        else
        {
            tween._time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        }
        tween._ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        tween._loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        tween._ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        tween._onComplete = args["oncomplete"] as string;
        tween._onCompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
    }

    float Ease(float t)
    {
        if (_ease == EaseType.easeInOutExpo)
        {
            if (t <= 0f || t >= 1f) return t;
            return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
        }
        return t;
    }

    void Apply(float t)
    {
        Vector3 value = Vector3.LerpUnclamped(_from, _to, Ease(t));
        if (_kind == Kind.Move) transform.position = value;
        else transform.localScale = value;
    }

    void Update()
    {
        if (_stopped) return;
        _elapsed += _ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (_loop == LoopType.none)
        {
            if (_time <= 0f || _elapsed >= _time)
            {
                Apply(1f);
                _stopped = true;
                Destroy(this);
                if (!string.IsNullOrEmpty(_onComplete) && _onCompleteTarget != null) _onCompleteTarget.SendMessage(_onComplete);
                return;
            }
            Apply(_elapsed / _time);
            return;
        }
        float legs = _time > 0f ? _elapsed / _time : 0f;
        int leg = (int)legs;
        float t = legs - leg;
        if (_loop == LoopType.pingPong && leg % 2 == 1) t = 1f - t;
        Apply(t);
    }
}
