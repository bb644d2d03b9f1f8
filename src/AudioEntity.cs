/// <summary>
/// Gives an audio-context entity typed accessors over its components, each addressed by a fixed
/// slot index from AudioComponentsLookup. Data components (clips, source, counters, volume,
/// listener lists) share one pattern: Add gets a pooled or new instance from CreateComponent, fills
/// it and attaches it; Replace does the same through ReplaceComponent; Remove detaches the slot.
/// Flag components (beat markers, pattern, muted) are bool properties that attach a pooled or
/// shared instance when set true and detach it when set false. The listener helpers keep one List
/// per event kind on the entity and push every change back through Replace, so observers of the
/// entity see each registration or removal as a component change.
/// </summary>
public sealed class AudioEntity : Entitas.Entity {

    /// <summary>
    /// Entitas GetComponent throws when the slot is empty, so check hasAnyBeatPatternListener
    /// first. The cast relies on this lookup index always holding this component type.
    /// </summary>
    public AnyBeatPatternListenerComponent anyBeatPatternListener { get { return (AnyBeatPatternListenerComponent)GetComponent(AudioComponentsLookup.AnyBeatPatternListener); } }
    public bool hasAnyBeatPatternListener { get { return HasComponent(AudioComponentsLookup.AnyBeatPatternListener); } }

    /// <summary>
    /// Stores the list as given, not a copy, so later changes to newValue show up in the component.
    /// Entitas AddComponent throws if the entity already has this component; use Replace when it
    /// may already be present.
    /// </summary>
    public void AddAnyBeatPatternListener(System.Collections.Generic.List<IAnyBeatPatternListener> newValue) {
        var index = AudioComponentsLookup.AnyBeatPatternListener;
        // CreateComponent returns a pooled instance for this slot when one is available, otherwise
        // a new one. That is why every field must be assigned before the component is attached;
        // here value is the only field.
        var component = (AnyBeatPatternListenerComponent)CreateComponent(index, typeof(AnyBeatPatternListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Unlike Add, ReplaceComponent works whether or not the component is present. It adds when the
    /// slot is empty; otherwise it swaps in the new instance and raises a replace event.
    /// </summary>
    public void ReplaceAnyBeatPatternListener(System.Collections.Generic.List<IAnyBeatPatternListener> newValue) {
        var index = AudioComponentsLookup.AnyBeatPatternListener;
        var component = (AnyBeatPatternListenerComponent)CreateComponent(index, typeof(AnyBeatPatternListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas RemoveComponent throws when the component is missing, so check
    /// hasAnyBeatPatternListener first if you are unsure.
    /// </summary>
    public void RemoveAnyBeatPatternListener() {
        RemoveComponent(AudioComponentsLookup.AnyBeatPatternListener);
    }

    /// <summary>
    /// Registers one listener and creates the list on first use. Duplicates are not filtered, so
    /// adding the same listener twice stores it twice.
    /// </summary>
    public void AddAnyBeatPatternListener(IAnyBeatPatternListener value) {
        // When the component exists, its list is changed in place. Any other code holding that
        // list reference sees the new entry at once.
        var listeners = hasAnyBeatPatternListener
            ? anyBeatPatternListener.value
            : new System.Collections.Generic.List<IAnyBeatPatternListener>();
        listeners.Add(value);
        // Replace is used, not Add, because the component may already exist; it also wraps the
        // list in a fresh component so the change is reported as a replacement. Example: on an
        // entity without the component, adding listener A makes a new list [A]. Adding B
        // afterwards turns that same list into [A, B].
        ReplaceAnyBeatPatternListener(listeners);
    }

    /// <summary>
    /// Unregisters one listener. The component must exist, because the getter on the next line
    /// throws otherwise.
    /// </summary>
    public void RemoveAnyBeatPatternListener(IAnyBeatPatternListener value, bool removeComponentWhenEmpty = true) {
        var listeners = anyBeatPatternListener.value;
        // List.Remove drops only the first matching entry. It returns false, without an error,
        // when the listener is absent; the component is still replaced with the unchanged list.
        listeners.Remove(value);
        // With the default flag, removing the last listener detaches the whole component, so
        // hasAnyBeatPatternListener becomes false. With the flag false, an empty list stays
        // attached. Example: list [A], remove A, default flag: Count is 0 and the component is
        // removed.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveAnyBeatPatternListener();
        } else {
            // Replacing with the same list object publishes the component again, so anything
            // watching component changes sees the shorter list.
            ReplaceAnyBeatPatternListener(listeners);
        }
    }

    /// <summary>
    /// Down-beat listeners follow the same list pattern as the beat-pattern listeners above. The
    /// getter throws when the component is absent.
    /// </summary>
    public AnyDownBeatListenerComponent anyDownBeatListener { get { return (AnyDownBeatListenerComponent)GetComponent(AudioComponentsLookup.AnyDownBeatListener); } }
    public bool hasAnyDownBeatListener { get { return HasComponent(AudioComponentsLookup.AnyDownBeatListener); } }

    public void AddAnyDownBeatListener(System.Collections.Generic.List<IAnyDownBeatListener> newValue) {
        var index = AudioComponentsLookup.AnyDownBeatListener;
        var component = (AnyDownBeatListenerComponent)CreateComponent(index, typeof(AnyDownBeatListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnyDownBeatListener(System.Collections.Generic.List<IAnyDownBeatListener> newValue) {
        var index = AudioComponentsLookup.AnyDownBeatListener;
        var component = (AnyDownBeatListenerComponent)CreateComponent(index, typeof(AnyDownBeatListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyDownBeatListener() {
        RemoveComponent(AudioComponentsLookup.AnyDownBeatListener);
    }

    /// <summary>
    /// Appends to the existing list, or to a new one when the component is missing; a duplicate
    /// listener is stored again.
    /// </summary>
    public void AddAnyDownBeatListener(IAnyDownBeatListener value) {
        var listeners = hasAnyDownBeatListener
            ? anyDownBeatListener.value
            : new System.Collections.Generic.List<IAnyDownBeatListener>();
        listeners.Add(value);
        ReplaceAnyDownBeatListener(listeners);
    }

    /// <summary>
    /// Throws through the getter if the component is absent. When the list ends up empty and
    /// removeComponentWhenEmpty is true, the component is detached instead of being left with an
    /// empty list.
    /// </summary>
    public void RemoveAnyDownBeatListener(IAnyDownBeatListener value, bool removeComponentWhenEmpty = true) {
        var listeners = anyDownBeatListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveAnyDownBeatListener();
        } else {
            ReplaceAnyDownBeatListener(listeners);
        }
    }

    /// <summary>
    /// Mute listeners have their own component, separate from the mute-removed listeners below, so
    /// each event kind keeps its own list.
    /// </summary>
    public AnyMutedListenerComponent anyMutedListener { get { return (AnyMutedListenerComponent)GetComponent(AudioComponentsLookup.AnyMutedListener); } }
    public bool hasAnyMutedListener { get { return HasComponent(AudioComponentsLookup.AnyMutedListener); } }

    public void AddAnyMutedListener(System.Collections.Generic.List<IAnyMutedListener> newValue) {
        var index = AudioComponentsLookup.AnyMutedListener;
        var component = (AnyMutedListenerComponent)CreateComponent(index, typeof(AnyMutedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnyMutedListener(System.Collections.Generic.List<IAnyMutedListener> newValue) {
        var index = AudioComponentsLookup.AnyMutedListener;
        var component = (AnyMutedListenerComponent)CreateComponent(index, typeof(AnyMutedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyMutedListener() {
        RemoveComponent(AudioComponentsLookup.AnyMutedListener);
    }

    /// <summary>
    /// A listener can sit in this list and in the mute-removed list independently; each helper only
    /// touches its own component.
    /// </summary>
    public void AddAnyMutedListener(IAnyMutedListener value) {
        var listeners = hasAnyMutedListener
            ? anyMutedListener.value
            : new System.Collections.Generic.List<IAnyMutedListener>();
        listeners.Add(value);
        ReplaceAnyMutedListener(listeners);
    }

    /// <summary>
    /// Same rules as the other removals. The component must be present, only the first match is
    /// dropped, and the default flag detaches the component once the list is empty.
    /// </summary>
    public void RemoveAnyMutedListener(IAnyMutedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = anyMutedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveAnyMutedListener();
        } else {
            ReplaceAnyMutedListener(listeners);
        }
    }

    /// <summary>
    /// Listeners for the removal of the Muted flag, managed in the same way as the other listener
    /// lists.
    /// </summary>
    public AnyMutedRemovedListenerComponent anyMutedRemovedListener { get { return (AnyMutedRemovedListenerComponent)GetComponent(AudioComponentsLookup.AnyMutedRemovedListener); } }
    public bool hasAnyMutedRemovedListener { get { return HasComponent(AudioComponentsLookup.AnyMutedRemovedListener); } }

    public void AddAnyMutedRemovedListener(System.Collections.Generic.List<IAnyMutedRemovedListener> newValue) {
        var index = AudioComponentsLookup.AnyMutedRemovedListener;
        var component = (AnyMutedRemovedListenerComponent)CreateComponent(index, typeof(AnyMutedRemovedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnyMutedRemovedListener(System.Collections.Generic.List<IAnyMutedRemovedListener> newValue) {
        var index = AudioComponentsLookup.AnyMutedRemovedListener;
        var component = (AnyMutedRemovedListenerComponent)CreateComponent(index, typeof(AnyMutedRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyMutedRemovedListener() {
        RemoveComponent(AudioComponentsLookup.AnyMutedRemovedListener);
    }

    public void AddAnyMutedRemovedListener(IAnyMutedRemovedListener value) {
        var listeners = hasAnyMutedRemovedListener
            ? anyMutedRemovedListener.value
            : new System.Collections.Generic.List<IAnyMutedRemovedListener>();
        listeners.Add(value);
        ReplaceAnyMutedRemovedListener(listeners);
    }

    /// <summary>
    /// Calling this on an entity without the component throws from the getter on the next line,
    /// before any list work is done.
    /// </summary>
    public void RemoveAnyMutedRemovedListener(IAnyMutedRemovedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = anyMutedRemovedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveAnyMutedRemovedListener();
        } else {
            ReplaceAnyMutedRemovedListener(listeners);
        }
    }

    /// <summary>
    /// Off-beat listeners use the same add, replace and remove rules as the other listener lists.
    /// </summary>
    public AnyOffBeatListenerComponent anyOffBeatListener { get { return (AnyOffBeatListenerComponent)GetComponent(AudioComponentsLookup.AnyOffBeatListener); } }
    public bool hasAnyOffBeatListener { get { return HasComponent(AudioComponentsLookup.AnyOffBeatListener); } }

    public void AddAnyOffBeatListener(System.Collections.Generic.List<IAnyOffBeatListener> newValue) {
        var index = AudioComponentsLookup.AnyOffBeatListener;
        var component = (AnyOffBeatListenerComponent)CreateComponent(index, typeof(AnyOffBeatListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnyOffBeatListener(System.Collections.Generic.List<IAnyOffBeatListener> newValue) {
        var index = AudioComponentsLookup.AnyOffBeatListener;
        var component = (AnyOffBeatListenerComponent)CreateComponent(index, typeof(AnyOffBeatListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyOffBeatListener() {
        RemoveComponent(AudioComponentsLookup.AnyOffBeatListener);
    }

    /// <summary>
    /// Changes the live list in place and then re-publishes it through Replace.
    /// </summary>
    public void AddAnyOffBeatListener(IAnyOffBeatListener value) {
        var listeners = hasAnyOffBeatListener
            ? anyOffBeatListener.value
            : new System.Collections.Generic.List<IAnyOffBeatListener>();
        listeners.Add(value);
        ReplaceAnyOffBeatListener(listeners);
    }

    /// <summary>
    /// Passing removeComponentWhenEmpty as false keeps an empty list attached, so
    /// hasAnyOffBeatListener stays true.
    /// </summary>
    public void RemoveAnyOffBeatListener(IAnyOffBeatListener value, bool removeComponentWhenEmpty = true) {
        var listeners = anyOffBeatListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveAnyOffBeatListener();
        } else {
            ReplaceAnyOffBeatListener(listeners);
        }
    }

    /// <summary>
    /// On-beat listeners use the same pattern; the getter throws when the component is absent.
    /// </summary>
    public AnyOnBeatListenerComponent anyOnBeatListener { get { return (AnyOnBeatListenerComponent)GetComponent(AudioComponentsLookup.AnyOnBeatListener); } }
    public bool hasAnyOnBeatListener { get { return HasComponent(AudioComponentsLookup.AnyOnBeatListener); } }

    public void AddAnyOnBeatListener(System.Collections.Generic.List<IAnyOnBeatListener> newValue) {
        var index = AudioComponentsLookup.AnyOnBeatListener;
        var component = (AnyOnBeatListenerComponent)CreateComponent(index, typeof(AnyOnBeatListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnyOnBeatListener(System.Collections.Generic.List<IAnyOnBeatListener> newValue) {
        var index = AudioComponentsLookup.AnyOnBeatListener;
        var component = (AnyOnBeatListenerComponent)CreateComponent(index, typeof(AnyOnBeatListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyOnBeatListener() {
        RemoveComponent(AudioComponentsLookup.AnyOnBeatListener);
    }

    public void AddAnyOnBeatListener(IAnyOnBeatListener value) {
        var listeners = hasAnyOnBeatListener
            ? anyOnBeatListener.value
            : new System.Collections.Generic.List<IAnyOnBeatListener>();
        listeners.Add(value);
        ReplaceAnyOnBeatListener(listeners);
    }

    /// <summary>
    /// The last listener removed with the default flag detaches the component, and a later
    /// single-listener add starts a fresh list.
    /// </summary>
    public void RemoveAnyOnBeatListener(IAnyOnBeatListener value, bool removeComponentWhenEmpty = true) {
        var listeners = anyOnBeatListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveAnyOnBeatListener();
        } else {
            ReplaceAnyOnBeatListener(listeners);
        }
    }

    /// <summary>
    /// Up-beat listeners, the last of the listener lists, follow the same pattern.
    /// </summary>
    public AnyUpBeatListenerComponent anyUpBeatListener { get { return (AnyUpBeatListenerComponent)GetComponent(AudioComponentsLookup.AnyUpBeatListener); } }
    public bool hasAnyUpBeatListener { get { return HasComponent(AudioComponentsLookup.AnyUpBeatListener); } }

    public void AddAnyUpBeatListener(System.Collections.Generic.List<IAnyUpBeatListener> newValue) {
        var index = AudioComponentsLookup.AnyUpBeatListener;
        var component = (AnyUpBeatListenerComponent)CreateComponent(index, typeof(AnyUpBeatListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnyUpBeatListener(System.Collections.Generic.List<IAnyUpBeatListener> newValue) {
        var index = AudioComponentsLookup.AnyUpBeatListener;
        var component = (AnyUpBeatListenerComponent)CreateComponent(index, typeof(AnyUpBeatListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyUpBeatListener() {
        RemoveComponent(AudioComponentsLookup.AnyUpBeatListener);
    }

    public void AddAnyUpBeatListener(IAnyUpBeatListener value) {
        var listeners = hasAnyUpBeatListener
            ? anyUpBeatListener.value
            : new System.Collections.Generic.List<IAnyUpBeatListener>();
        listeners.Add(value);
        ReplaceAnyUpBeatListener(listeners);
    }

    /// <summary>
    /// As with the others, removing a listener that is not in the list still replaces the component
    /// with the unchanged list.
    /// </summary>
    public void RemoveAnyUpBeatListener(IAnyUpBeatListener value, bool removeComponentWhenEmpty = true) {
        var listeners = anyUpBeatListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveAnyUpBeatListener();
        } else {
            ReplaceAnyUpBeatListener(listeners);
        }
    }

    /// <summary>
    /// The clip is kept in a capitalised Value field, unlike the listener and counter components,
    /// which use value. Match the field name when you write similar accessors.
    /// </summary>
    public AudioComponent audio { get { return (AudioComponent)GetComponent(AudioComponentsLookup.Audio); } }
    public bool hasAudio { get { return HasComponent(AudioComponentsLookup.Audio); } }

    /// <summary>
    /// The clip reference is stored as given; no null check is made here.
    /// </summary>
    public void AddAudio(UnityEngine.AudioClip newValue) {
        var index = AudioComponentsLookup.Audio;
        var component = (AudioComponent)CreateComponent(index, typeof(AudioComponent));
        component.Value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the clip if none is present, otherwise swaps it in and raises a replace event.
    /// </summary>
    public void ReplaceAudio(UnityEngine.AudioClip newValue) {
        var index = AudioComponentsLookup.Audio;
        var component = (AudioComponent)CreateComponent(index, typeof(AudioComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAudio() {
        RemoveComponent(AudioComponentsLookup.Audio);
    }

    /// <summary>
    /// Holds a reference to a UnityEngine.AudioSource. These accessors only store the reference and
    /// never create or destroy the source.
    /// </summary>
    public AudioSourceComponent audioSource { get { return (AudioSourceComponent)GetComponent(AudioComponentsLookup.AudioSource); } }
    public bool hasAudioSource { get { return HasComponent(AudioComponentsLookup.AudioSource); } }

    public void AddAudioSource(UnityEngine.AudioSource newValue) {
        var index = AudioComponentsLookup.AudioSource;
        var component = (AudioSourceComponent)CreateComponent(index, typeof(AudioSourceComponent));
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAudioSource(UnityEngine.AudioSource newValue) {
        var index = AudioComponentsLookup.AudioSource;
        var component = (AudioSourceComponent)CreateComponent(index, typeof(AudioSourceComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAudioSource() {
        RemoveComponent(AudioComponentsLookup.AudioSource);
    }

    /// <summary>
    /// The BeatCounter object is stored by reference. Replacing with the same object still builds a
    /// new component and raises a replacement.
    /// </summary>
    public BeatCounterComponent beatCounter { get { return (BeatCounterComponent)GetComponent(AudioComponentsLookup.BeatCounter); } }
    public bool hasBeatCounter { get { return HasComponent(AudioComponentsLookup.BeatCounter); } }

    public void AddBeatCounter(BeatCounter newValue) {
        var index = AudioComponentsLookup.BeatCounter;
        var component = (BeatCounterComponent)CreateComponent(index, typeof(BeatCounterComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceBeatCounter(BeatCounter newValue) {
        var index = AudioComponentsLookup.BeatCounter;
        var component = (BeatCounterComponent)CreateComponent(index, typeof(BeatCounterComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBeatCounter() {
        RemoveComponent(AudioComponentsLookup.BeatCounter);
    }

    /// <summary>
    /// Shared instance handed out when the pool for this slot is empty. A flag component carries no
    /// data, so one object can be attached to many entities at once.
    /// </summary>
    static readonly BeatPatternComponent beatPatternComponent = new BeatPatternComponent();

    /// <summary>
    /// Setting true attaches the flag and setting false detaches it. The equality guard turns
    /// repeated sets into no-ops, which keeps AddComponent from throwing on a flag that is already
    /// present and RemoveComponent on one that is already missing.
    /// </summary>
    public bool isBeatPattern {
        get { return HasComponent(AudioComponentsLookup.BeatPattern); }
        set {
            if (value != isBeatPattern) {
                var index = AudioComponentsLookup.BeatPattern;
                if (value) {
                    // A pooled instance is preferred over the shared one. Entitas returns removed
                    // components to this pool, so later sets can pop them.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : beatPatternComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared fallback instance for the down-beat flag, used only when its pool is empty.
    /// </summary>
    static readonly DownBeatComponent downBeatComponent = new DownBeatComponent();

    /// <summary>
    /// Setting true twice attaches once; setting false on an entity without the flag does nothing.
    /// </summary>
    public bool isDownBeat {
        get { return HasComponent(AudioComponentsLookup.DownBeat); }
        set {
            if (value != isDownBeat) {
                var index = AudioComponentsLookup.DownBeat;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : downBeatComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public MusicComponent music { get { return (MusicComponent)GetComponent(AudioComponentsLookup.Music); } }
    public bool hasMusic { get { return HasComponent(AudioComponentsLookup.Music); } }

    public void AddMusic(UnityEngine.AudioClip newValue) {
        var index = AudioComponentsLookup.Music;
        var component = (MusicComponent)CreateComponent(index, typeof(MusicComponent));
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMusic(UnityEngine.AudioClip newValue) {
        var index = AudioComponentsLookup.Music;
        var component = (MusicComponent)CreateComponent(index, typeof(MusicComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMusic() {
        RemoveComponent(AudioComponentsLookup.Music);
    }

    /// <summary>
    /// Shared fallback instance for the muted flag. Each entity that is muted while the pool is
    /// empty holds this same object.
    /// </summary>
    static readonly MutedComponent mutedComponent = new MutedComponent();

    /// <summary>
    /// Example: set false, then true, then true, then false. The first set is a no-op, the second
    /// attaches, the third is skipped by the guard, and the fourth detaches.
    /// </summary>
    public bool isMuted {
        get { return HasComponent(AudioComponentsLookup.Muted); }
        set {
            if (value != isMuted) {
                var index = AudioComponentsLookup.Muted;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : mutedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared fallback instance for the off-beat flag.
    /// </summary>
    static readonly OffBeatComponent offBeatComponent = new OffBeatComponent();

    public bool isOffBeat {
        get { return HasComponent(AudioComponentsLookup.OffBeat); }
        set {
            if (value != isOffBeat) {
                var index = AudioComponentsLookup.OffBeat;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : offBeatComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared fallback instance for the on-beat flag.
    /// </summary>
    static readonly OnBeatComponent onBeatComponent = new OnBeatComponent();

    /// <summary>
    /// Same guarded toggle as the other flags; only a real change reaches AddComponent or
    /// RemoveComponent.
    /// </summary>
    public bool isOnBeat {
        get { return HasComponent(AudioComponentsLookup.OnBeat); }
        set {
            if (value != isOnBeat) {
                var index = AudioComponentsLookup.OnBeat;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : onBeatComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The PatternCounter object is stored by reference, in the lower-case value field.
    /// </summary>
    public PatternCounterComponent patternCounter { get { return (PatternCounterComponent)GetComponent(AudioComponentsLookup.PatternCounter); } }
    public bool hasPatternCounter { get { return HasComponent(AudioComponentsLookup.PatternCounter); } }

    public void AddPatternCounter(PatternCounter newValue) {
        var index = AudioComponentsLookup.PatternCounter;
        var component = (PatternCounterComponent)CreateComponent(index, typeof(PatternCounterComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works whether or not a counter is present, so it is the call to use when that state is
    /// unknown.
    /// </summary>
    public void ReplacePatternCounter(PatternCounter newValue) {
        var index = AudioComponentsLookup.PatternCounter;
        var component = (PatternCounterComponent)CreateComponent(index, typeof(PatternCounterComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePatternCounter() {
        RemoveComponent(AudioComponentsLookup.PatternCounter);
    }

    /// <summary>
    /// Shared fallback instance for the up-beat flag.
    /// </summary>
    static readonly UpBeatComponent upBeatComponent = new UpBeatComponent();

    public bool isUpBeat {
        get { return HasComponent(AudioComponentsLookup.UpBeat); }
        set {
            if (value != isUpBeat) {
                var index = AudioComponentsLookup.UpBeat;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : upBeatComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Volume is a plain float. No range is enforced here, so any value, including negative ones,
    /// is stored as given.
    /// </summary>
    public VolumeComponent volume { get { return (VolumeComponent)GetComponent(AudioComponentsLookup.Volume); } }
    public bool hasVolume { get { return HasComponent(AudioComponentsLookup.Volume); } }

    /// <summary>
    /// Throws through Entitas AddComponent if a volume is already attached; use ReplaceVolume to
    /// change an existing one.
    /// </summary>
    public void AddVolume(float newValue) {
        var index = AudioComponentsLookup.Volume;
        var component = (VolumeComponent)CreateComponent(index, typeof(VolumeComponent));
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceVolume(float newValue) {
        var index = AudioComponentsLookup.Volume;
        var component = (VolumeComponent)CreateComponent(index, typeof(VolumeComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Detaches the volume component; Entitas RemoveComponent throws if it is missing, so check
    /// hasVolume first.
    /// </summary>
    public void RemoveVolume() {
        RemoveComponent(AudioComponentsLookup.Volume);
    }
}
