/// <summary>
/// Limits how many sound effects play at once and routes background music through one tracked
/// source. Callers use static methods that lazily create a singleton manager kept across scene
/// loads. Add takes a caller's AudioSource or gets one from CreatASObject, by default a round-robin
/// pool under the manager. It registers the source as an AudioAmountObject in a list kept sorted by
/// priority. When the list is full, finished entries go first, then BOOM and FIRE sounds are capped
/// per kind, then a breakable entry with a larger priority number is evicted. A sound that finds no
/// room is not played.
/// </summary>
[System.Serializable]
public class AudioAmountObject {
    public object ASObject;
    public bool IsBreak;
    public int Priority;
    public AudioPriorityKind Kind;
    public AudioDelay DelayTime;
    public AudioAmountObject(object obj, AudioPriorityKind kind, bool isbreak, int priority, AudioDelay delaytime) {
        this.ASObject = obj;
        this.IsBreak = isbreak;
        this.Priority = priority;
        this.Kind = kind;
        this.DelayTime = delaytime;
    }
}

/// <summary>
/// Singleton holding the tracked-sound list, the reusable source pool and the music source; global
/// music and sound multipliers scale their volumes.
/// </summary>
[System.Serializable]
public class AudioAmountManager : UnityEngine.MonoBehaviour {
    [System.NonSerialized]
    private static AudioAmountManager instance;

    /// <summary>
    /// Cap on tracked sounds and on the pool size; 0 turns every Add and AddMusic call into a
    /// no-op.
    /// </summary>
    public int maxAmounts;
    public UnityScript.Lang.Array objectArray;
    /// <summary>
    /// Number of tracked sources found playing during the latest registration pass.
    /// </summary>
    public int LifeObjAmounts;
    /// <summary>
    /// Number of playing BOOM entries allowed before a new BOOM must interrupt one; the FIRE limit
    /// below works the same way.
    /// </summary>
    public int EnemyBoomAmounts;
    public int EnemyFireAmounts;
    /// <summary>
    /// Counters filled while scanning a full list; reset at the start of each scan.
    /// </summary>
    private int EnemyBoomCnt;
    private int EnemyFireCnt;
    /// <summary>
    /// Global multipliers; their setters clamp them to at most 1 but not from below.
    /// </summary>
    public float ManagerMusicVolume;
    public float ManagerSoundVolume;
    public UnityEngine.AudioSource MusicAS;
    public bool MusicLoop;
    /// <summary>
    /// Volume requested for the current music before the global multiplier is applied.
    /// </summary>
    public float MusicVolume;
    /// <summary>
    /// True sends new sounds through the reusable pool under the manager; false creates a separate
    /// object under the caller's transform.
    /// </summary>
    public bool isFixedAS;
    public UnityScript.Lang.Array fixedASArray;
    /// <summary>
    /// Next pool slot to hand out, wrapping to 0 at maxAmounts.
    /// </summary>
    public int fixedASIdx;
    /// <summary>
    /// Copy of the pool size taken at the end of each CreatASObject call.
    /// </summary>
    public int testFixedASAmounts;
    public AudioAmountManager() {
        this.maxAmounts = 10;
        this.EnemyBoomAmounts = 1;
        this.EnemyFireAmounts = 2;
        this.ManagerMusicVolume = 1;
        this.ManagerSoundVolume = 1;
        this.isFixedAS = true;
    }

    public virtual void Awake() {
        // Keeps the manager object, with its pooled and music children, alive across scene loads.
        UnityEngine.Object.DontDestroyOnLoad(this);
    }

    public virtual void Start() {
        // A manager placed in a scene becomes the singleton here only if Create has not already
        // made one.
        if (instance == null) instance = this;
    }

    /// <summary>
    /// On first use this creates the manager. Otherwise it stops and discards everything tracked
    /// and pooled before applying the new cap. The music source is not in those lists, so it keeps
    /// playing.
    /// </summary>
    public static void Init(int maxamount) {
        if (maxamount == 0 && UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning((object)" *maxamount number  is  0 !");
        if (instance == null) {
            AudioAmountManager.Create();
            instance.maxAmounts = maxamount;
            return;
        }
        AudioAmountManager.Clear();
        instance.maxAmounts = maxamount;
    }

    /// <summary>
    /// Lazily builds the singleton on a new root GameObject. Every public entry point except
    /// CreatASObject and Clear calls it first, so those two rely on the instance already existing.
    /// </summary>
    public static void Create() {
        if (instance == null) {
            UnityEngine.GameObject obj = new UnityEngine.GameObject("AudioAmountManager");
            instance = obj.AddComponent("AudioAmountManager") as AudioAmountManager;
            instance.objectArray = new UnityScript.Lang.Array();
            instance.fixedASArray = new UnityScript.Lang.Array();
        }
    }

    public static void SetManagerMusicVolume(float vol) {
        AudioAmountManager.Create();
        instance.ManagerMusicVolume = vol;
        // Only the upper bound is clamped: 1.5 becomes 1, while a negative value is kept as given.
        if (!(instance.ManagerMusicVolume <= 1)) instance.ManagerMusicVolume = 1;
        // Applies the product to live music at once; for example, 0.5 × 0.8 gives a source volume
        // of 0.4.
        if (instance.MusicAS != null) instance.MusicAS.volume = instance.ManagerMusicVolume * instance.MusicVolume;
    }

    public static float GetManagerMusicVolume() {
        AudioAmountManager.Create();
        return instance.ManagerMusicVolume;
    }

    public static void SetManagerSoundVolume(float vol) {
        AudioAmountManager.Create();
        instance.ManagerSoundVolume = vol;
        if (!(instance.ManagerSoundVolume <= 1)) instance.ManagerSoundVolume = 1;
    }

    public static float GetManagerSoundVolume() {
        AudioAmountManager.Create();
        return instance.ManagerSoundVolume;
    }

    /// <summary>
    /// Builds the single Music child on first use, then stores the requested volume as MusicVolume
    /// and hands off to the source-based overload, which multiplies in the global music volume.
    /// </summary>
    public static void AddMusic(UnityEngine.AudioClip clip, AudioPriorityKind kind, bool isbreak, bool isloop, int priority, float volume) {
        AudioAmountManager.Create();
        if (instance.maxAmounts == 0) return;
        if (instance.MusicAS == null) {
            UnityEngine.GameObject newobj = new UnityEngine.GameObject("Music");
            UnityEngine.AudioSource mas = newobj.AddComponent(typeof(UnityEngine.AudioSource)) as UnityEngine.AudioSource;
            mas.playOnAwake = true;
            mas.clip = clip;
            mas.loop = isloop;
            newobj.transform.parent = instance.transform;
            instance.MusicAS = mas;
        }
        instance.MusicAS.priority = priority;
        instance.MusicAS.volume = volume;
        instance.MusicVolume = volume;
        AudioAmountManager.AddMusic(instance.MusicAS, clip, kind, isbreak, isloop);
    }

    public static void AddMusic(UnityEngine.AudioSource asobj, UnityEngine.AudioClip clip, AudioPriorityKind kind, bool isbreak, bool isloop) {
        AudioAmountManager.Create();
        if (instance.maxAmounts == 0) return;
        asobj.loop = isloop;
        // A different source passed in becomes the music source, and its current volume becomes
        // the base volume; the previous source is not stopped here.
        if (asobj != instance.MusicAS) {
            instance.MusicAS = asobj;
            instance.MusicVolume = asobj.volume;
        }
        instance.MusicLoop = isloop;
        instance.MusicAS.volume = instance.ManagerMusicVolume * instance.MusicVolume;
        // A new clip restarts playback; the same clip is started only when not playing, so
        // repeated calls with the current track don't restart it.
        if (instance.MusicAS.clip != clip) {
            instance.MusicAS.clip = clip;
            instance.MusicAS.Play();
        } else if (!instance.MusicAS.isPlaying) instance.MusicAS.Play();
    }

    public static void StopMusic() {
        AudioAmountManager.Create();
        if (instance.MusicAS != null) instance.MusicAS.Stop();
    }

    public static void PauseMusic() {
        AudioAmountManager.Create();
        if (instance.MusicAS != null) instance.MusicAS.Pause();
    }

    /// <summary>
    /// With pooling on, this creates child sources until the pool holds maxAmounts, then hands out
    /// existing ones in turn. With maxAmounts 3, calls 1-3 create MySound0-2 and leave the index at
    /// 1, 2, 0; call 4 reuses MySound0 and sets the index to 1.
    /// </summary>
    public static UnityEngine.AudioSource CreatASObject(UnityEngine.Transform tf, int priority, float time_to_destroy, UnityEngine.AudioClip clip, AudioPriorityKind kind, bool isbreak, bool isloop, AudioDelay delaytime, float volume) {
        UnityEngine.AudioSource as1 = null;
        UnityEngine.GameObject newobj = null;
        if (instance.isFixedAS) {
            if (instance.fixedASArray.length < instance.maxAmounts) {
                // Names run MySound0, MySound1, ... in creation order.
                newobj = new UnityEngine.GameObject(Boo.Lang.Runtime.RuntimeServices.op_Addition("MySound", (object)instance.fixedASArray.length));
                as1 = newobj.AddComponent(typeof(UnityEngine.AudioSource)) as UnityEngine.AudioSource;
                as1.playOnAwake = false;
                as1.priority = priority;
                as1.clip = clip;
                as1.loop = isloop;
                as1.volume = volume;
                as1.bypassEffects = true;
                newobj.transform.parent = instance.transform;
                newobj.transform.localPosition = UnityEngine.Vector3.zero;
                instance.fixedASArray.Add((object)as1);
                instance.fixedASIdx++;
                if (instance.fixedASIdx >= instance.maxAmounts) instance.fixedASIdx = 0;
            } else if (instance.fixedASArray.length > 0 && instance.fixedASIdx < instance.fixedASArray.length) {
                as1 = instance.fixedASArray[instance.fixedASIdx] as UnityEngine.AudioSource;
                as1.priority = priority;
                as1.clip = clip;
                as1.loop = isloop;
                as1.volume = volume;
                as1.bypassEffects = true;
                instance.fixedASIdx++;
                if (instance.fixedASIdx >= instance.maxAmounts) instance.fixedASIdx = 0;
            }
        } else {
            newobj = new UnityEngine.GameObject("MySound");
            as1 = newobj.AddComponent(typeof(UnityEngine.AudioSource)) as UnityEngine.AudioSource;
            as1.playOnAwake = false;
            as1.priority = priority;
            as1.clip = clip;
            as1.loop = isloop;
            as1.volume = volume;
            as1.bypassEffects = true;
            // Attaches RemoverMyObject with time_to_destroy as its removeTime; this object is
            // parented to tf, not to the manager.
            RemoverMyObject remov = newobj.AddComponent("RemoverMyObject") as RemoverMyObject;
            remov.removeTime = time_to_destroy;
            newobj.transform.parent = tf;
            newobj.transform.localPosition = UnityEngine.Vector3.zero;
        }
        instance.testFixedASAmounts = instance.fixedASArray.length;
        return as1;
    }

    /// <summary>
    /// These overloads fill the rest with defaults: no loop, AudioDelay.Zero, and volume 1 unless
    /// one is given.
    /// </summary>
    public static UnityEngine.AudioSource Add(UnityEngine.Transform tf, int priority, float time_to_destroy, UnityEngine.AudioClip clip, AudioPriorityKind kind, bool isbreak) {
        return AudioAmountManager.Add(tf, priority, time_to_destroy, clip, kind, isbreak, false, AudioDelay.Zero, 1);
    }

    public static UnityEngine.AudioSource Add(UnityEngine.Transform tf, int priority, float time_to_destroy, UnityEngine.AudioClip clip, AudioPriorityKind kind, bool isbreak, float volume) {
        return AudioAmountManager.Add(tf, priority, time_to_destroy, clip, kind, isbreak, false, AudioDelay.Zero, volume);
    }

    public static UnityEngine.AudioSource Add(UnityEngine.Transform tf, int priority, float time_to_destroy, UnityEngine.AudioClip clip, AudioPriorityKind kind, bool isbreak, bool isloop) {
        return AudioAmountManager.Add(tf, priority, time_to_destroy, clip, kind, isbreak, isloop, AudioDelay.Zero, 1);
    }

    public static UnityEngine.AudioSource Add(UnityEngine.Transform tf, int priority, float time_to_destroy, UnityEngine.AudioClip clip, AudioPriorityKind kind, bool isbreak, AudioDelay delaytime) {
        return AudioAmountManager.Add(tf, priority, time_to_destroy, clip, kind, isbreak, false, delaytime, 1);
    }

    /// <summary>
    /// Returns null when the cap is 0 or AudioListener.pause is set; otherwise it registers the
    /// source from CreatASObject, which may still refuse to play it.
    /// </summary>
    public static UnityEngine.AudioSource Add(UnityEngine.Transform tf, int priority, float time_to_destroy, UnityEngine.AudioClip clip, AudioPriorityKind kind, bool isbreak, bool isloop, AudioDelay delaytime, float volume) {
        AudioAmountManager.Create();
        if (instance.maxAmounts == 0) return null;
        if (UnityEngine.AudioListener.pause) return null;
        UnityEngine.AudioSource as1 = AudioAmountManager.CreatASObject(tf, priority, time_to_destroy, clip, kind, isbreak, isloop, delaytime, volume);
        AudioAmountManager.Add(as1, clip, kind, isbreak, delaytime);
        return as1;
    }

    public static void Add(UnityEngine.AudioSource go, UnityEngine.AudioClip clip, AudioPriorityKind kind, bool isbreak) {
        AudioAmountManager.Add(go, clip, kind, isbreak, AudioDelay.Zero);
    }

    /// <summary>
    /// The volume set here is scaled afterwards by the global sound multiplier.
    /// </summary>
    public static void Add(UnityEngine.AudioSource go, UnityEngine.AudioClip clip, AudioPriorityKind kind, bool isbreak, float volume) {
        go.volume = volume;
        AudioAmountManager.Add(go, clip, kind, isbreak, AudioDelay.Zero);
    }

    /// <summary>
    /// Registers go and plays it if there is room. When the list is full it frees a slot by
    /// dropping finished entries, then by kind limits, then by priority. It then updates any
    /// existing entry for go, appends a new one, re-sorts the list and starts playback.
    /// </summary>
    public static void Add(UnityEngine.AudioSource go, UnityEngine.AudioClip clip, AudioPriorityKind kind, bool isbreak, AudioDelay delaytime) {
        bool addok = true;
        AudioAmountManager.Create();
        if (instance.maxAmounts == 0) return;
        if (UnityEngine.AudioListener.pause) return;
        AudioAmountObject ao = null;
        UnityEngine.AudioSource as1 = null;
        bool add = true;
        int i = 0;
        int j = 0;
        // Index lists of playing BOOM and FIRE entries, filled only when the list is full.
        int[] jlist = new int[instance.maxAmounts];
        int[] jlist1 = new int[instance.maxAmounts];
        // Eviction runs only at capacity; below it, add stays true.
        if (instance.objectArray.length >= instance.maxAmounts) {
            add = false;
            i = 0;
            instance.EnemyBoomCnt = 0;
            instance.EnemyFireCnt = 0;
            while (true) {
                if (i >= instance.objectArray.length) {
                    break;
                }
                ao = instance.objectArray[i] as AudioAmountObject;
                as1 = ao.ASObject as UnityEngine.AudioSource;
                // Destroyed or finished entries are dropped without advancing i, so the next entry
                // shifts into slot i. Any such removal frees room, so no playing sound needs
                // interrupting.
                if (as1 == null) {
                    instance.objectArray.RemoveAt(i);
                    add = true;
                    continue;
                }
                if (as1 != null && !as1.isPlaying) {
                    instance.objectArray.RemoveAt(i);
                    add = true;
                    continue;
                }
                // Indices recorded here stay valid, because later removals in this scan happen
                // only at higher positions.
                if (ao.Kind == AudioPriorityKind.BOOM) {
                    jlist[instance.EnemyBoomCnt] = i;
                    instance.EnemyBoomCnt++;
                } else if (ao.Kind == AudioPriorityKind.FIRE) {
                    jlist1[instance.EnemyFireCnt] = i;
                    instance.EnemyFireCnt++;
                }
                i++;
            }
            if (!add) {
                // A new BOOM with the BOOM limit reached (1 by default) interrupts the first
                // breakable BOOM entry. If none is breakable, the new sound is dropped. Removing
                // an entry only stops tracking it; its source is not stopped.
                if (kind == AudioPriorityKind.BOOM && instance.EnemyBoomCnt >= instance.EnemyBoomAmounts) {
                    for (j = 0; j < instance.EnemyBoomCnt; j++) {
                        object obj = instance.objectArray[jlist[j]];
                        if (!(obj is AudioAmountObject)) obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(AudioAmountObject));
                        ao = (AudioAmountObject)obj;
                        if (ao.IsBreak == addok) {
                            instance.objectArray.RemoveAt(jlist[j]);
                            add = true;
                            break;
                        }
                    }
                    if (!add) return;
                }
                // Same rule for FIRE, whose limit is 2 by default.
                if (!add && kind == AudioPriorityKind.FIRE && instance.EnemyFireCnt >= instance.EnemyFireAmounts) {
                    for (j = 0; j < instance.EnemyFireCnt; j++) {
                        object obj1 = instance.objectArray[jlist1[j]];
                        if (!(obj1 is AudioAmountObject)) obj1 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj1, typeof(AudioAmountObject));
                        ao = (AudioAmountObject)obj1;
                        if (ao.IsBreak == addok) {
                            instance.objectArray.RemoveAt(jlist1[j]);
                            add = true;
                            break;
                        }
                    }
                    if (!add) return;
                }
                // In Unity a larger priority number means less important. This evicts the first
                // breakable entry whose number is larger than go's. Because the list is sorted by
                // descending Priority, that is the largest-numbered breakable one. If none
                // qualifies, add stays false and the call returns after the pass below.
                if (!add) for (i = 0; i < instance.objectArray.length; i++) {
                    ao = instance.objectArray[i] as AudioAmountObject;
                    if (go.priority < ao.Priority && ao.IsBreak) {
                        instance.objectArray.RemoveAt(i);
                        add = true;
                        break;
                    }
                }
            }
        }
        instance.LifeObjAmounts = 0;
        bool haveone = false;
        AudioAmountObject aoj = null;
        // Counts playing sources into LifeObjAmounts. If go is already tracked, it updates that
        // entry's clip, kind, break flag and priority, but only when the entry is breakable.
        for (i = 0; i < instance.objectArray.length; i++) {
            ao = instance.objectArray[i] as AudioAmountObject;
            as1 = ao.ASObject as UnityEngine.AudioSource;
            if (as1 != null) {
                if (as1.isPlaying) instance.LifeObjAmounts++;
            } else continue;
            if (as1 == go) {
                haveone = true;
                if (ao.IsBreak) {
                    if (as1.clip != clip) as1.clip = clip;
                    ao.Kind = kind;
                    ao.IsBreak = isbreak;
                    ao.Priority = go.priority;
                }
            }
        }
        // The pass above runs even when the new sound was refused.
        if (!add) return;
        // Multiplies the current volume, so a reused source whose volume isn't reset is scaled
        // again each call: 0.8 with a multiplier of 0.5 gives 0.4, then 0.2.
        go.volume = instance.ManagerSoundVolume * go.volume;
        if (!haveone) {
            aoj = new AudioAmountObject(go, kind, isbreak, go.priority, delaytime);
            instance.objectArray.Add((object)aoj);
        }
        // Sorts by descending Priority and drops destroyed entries on the way. For example, [128,
        // 200, 64] becomes [200, 128, 64] when i=0 swaps with j=1.
        if (instance.objectArray.length > 1) {
            i = 0;
            j = 0;
            while (true) {
                if (i >= instance.objectArray.length - 1) {
                    break;
                }
                ao = instance.objectArray[i] as AudioAmountObject;
                as1 = ao.ASObject as UnityEngine.AudioSource;
                if (as1 == null) {
                    instance.objectArray.RemoveAt(i);
                    continue;
                }
                j = i + 1;
                while (true) {
                    if (j >= instance.objectArray.length) {
                        break;
                    }
                    AudioAmountObject obj = instance.objectArray[j] as AudioAmountObject;
                    as1 = obj.ASObject as UnityEngine.AudioSource;
                    if (as1 == null) {
                        instance.objectArray.RemoveAt(j);
                        continue;
                    }
                    if (ao.Priority < obj.Priority) {
                        AudioAmountObject optemp = obj;
                        instance.objectArray[j] = instance.objectArray[i];
                        instance.objectArray[i] = (object)optemp;
                        ao = optemp;
                    }
                    j++;
                }
                i++;
            }
        }
        // Starts nothing if go is already playing. A zero delay plays the passed clip with
        // PlayOneShot; otherwise the AudioDelay value is cast and passed to Play as its delay
        // argument.
        if (!go.isPlaying) if (delaytime == AudioDelay.Zero) go.PlayOneShot(clip); else go.Play((ulong)(uint)(int)delaytime);
    }

    /// <summary>
    /// Stops every tracked source. Tracked sources outside the manager's hierarchy lose only their
    /// AudioSource component, not their GameObject. Every pooled source's GameObject is then
    /// destroyed, and both lists are emptied.
    /// </summary>
    public static void Clear() {
        AudioAmountObject ao = null;
        int i;
        UnityEngine.AudioSource objAS;
        if (instance.objectArray.length > 0) {
            for (i = 0; i < instance.objectArray.length; i++) {
                ao = instance.objectArray[i] as AudioAmountObject;
                object obj = ao.ASObject;
                if (!(obj is UnityEngine.AudioSource)) obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnityEngine.AudioSource));
                objAS = (UnityEngine.AudioSource)obj;
                if (objAS != null) {
                    objAS.Stop();
                    if (objAS.transform.root.transform != instance.transform) UnityEngine.Object.Destroy(objAS);
                }
            }
            instance.objectArray.Clear();
        }
        if (instance.fixedASArray.length > 0) {
            for (i = 0; i < instance.fixedASArray.length; i++) {
                objAS = instance.fixedASArray[i] as UnityEngine.AudioSource;
                if (objAS != null) UnityEngine.Object.Destroy(objAS.transform.gameObject);
            }
            instance.fixedASArray.Clear();
        }
    }

    public virtual void Update() {
    }
}
