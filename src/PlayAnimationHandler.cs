/*
 * Three serializable data holders for animation settings; they have no behaviour beyond their
 * constructors.
 */
using System;

using UnityEngine;

/// <summary>
/// Pairs one name with a list of names; the constructor stores the given array reference directly.
/// </summary>
[Serializable]public class PlayAnimation{
    public string aniName;
    public string[] aniList;
    
    public PlayAnimation(string ani_Name, string[] ani_List){        
        aniName = ani_Name;
        aniList = ani_List; 
    }    
}

[Serializable]public class GroupAnimation{
    public string aniName;
    public AnimationClip[] anis;   
    
    /// <summary>
    /// Starts with a one-slot array of clips, which is left null until assigned.
    /// </summary>
    public GroupAnimation(){
        anis = new AnimationClip[1];
    }
}
[Serializable]public class MyAnimation{
    public string clipName;
    public WrapMode wrapMode = WrapMode.Once;
    public AnimationBlendMode blendMode = AnimationBlendMode.Blend;
    /// <summary>
    /// Defaults are layer -1 and weight 1.0, used when the object is created by serialization
    /// rather than by the constructor.
    /// </summary>
    public int layer = -1;
    public float weight = 1.0f;
    public string syncName;
    public bool addMixing;
    public int[] tfsIndex;
    public float fadeTime;
    
    /// <summary>
    /// The time_Queued argument is stored in fadeTime.
    /// </summary>
    public MyAnimation(string clip_Name, WrapMode wrap_mode, AnimationBlendMode blend_mode, int _layer, float _weight, string sync_Name, bool add_Mixing, int[] tfs_Index, float time_Queued ){        
        clipName = clip_Name; 
        wrapMode = wrap_mode;
        blendMode = blend_mode;
        layer = _layer;
        weight = _weight;
        syncName = sync_Name;
        addMixing = add_Mixing;
        tfsIndex = tfs_Index; 
        fadeTime = time_Queued;
    } 
    
}
