/*
 * Creates actors by type from inspector-set prefab groups, and whole mob groups by index. Awake
 * copies the serialized groups into a dictionary keyed by ActorType. CreateActor picks one prefab
 * of the type at random, instantiates it and activates the copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Description: Actor Factory depends on Prefabs;
/// </summary>
[Serializable]
public class ActorTypeGroup
{
    public ActorType Type;
    /// <summary>
    /// Prefab variants; one is picked at random on each CreateActor call.
    /// </summary>
    public Actor[] Actors;
}

public class ActorFactory : MonoBehaviour
{
    public static ActorFactory Instance { get { return SingletonMonoBehaviour<ActorFactory>.Instance; } }

    public ActorTypeGroup[] _ActorTypeGroups;

    public MobGroup[] _MobGroupDefines;

    public Dictionary<ActorType, Actor[]> _ActorTypes = new Dictionary<ActorType, Actor[]>();

    // Use this for initialization
    void Awake()
    {
        if(SingletonMonoBehaviour<ActorFactory>.DestroyExtraObjects( this ))
        {
            return;
        }
        initActorGroups();
    }

    private void initActorGroups()
    {
        if(_ActorTypeGroups == null || _ActorTypeGroups.Length <= 0)
        {
            Debug.LogWarning( "!! No Actor Type Defined !!" );
            return;
        }

        for(int i = 0; i < _ActorTypeGroups.Length; i++)
        {
            // For a duplicate type, the first group is kept and later ones are skipped with a
            // warning.
            if(_ActorTypes.ContainsKey(_ActorTypeGroups[i].Type))
            {
                Debug.LogWarningFormat( "!! Actor Type [{0}] already exists !!", _ActorTypeGroups [i].Type );
                continue;
            }
            _ActorTypes.Add( _ActorTypeGroups [i].Type, _ActorTypeGroups [i].Actors );
        }
    }

    public Actor CreateActor( ActorType actorType )
    {
        Actor[] prefabArray = null;
        Actor newActor = null;
        if(_ActorTypes.TryGetValue( actorType, out prefabArray ))
        {
            // Integer Range excludes the top, so indices 0 to Length-1 can be picked; an empty
            // array gives index 0 and the lookup throws.
            Actor prefab = prefabArray[UnityEngine.Random.Range(0, prefabArray.Length)];
            newActor = GameObject.Instantiate(prefab);
            newActor.gameObject.SetActive( true );
        }else
        {
            // An unknown type logs a warning and returns null.
            Debug.LogWarningFormat( "!! Actor Type [{0}] not exists !!", actorType );
        }
        return newActor;
    }

    public MobGroup CreateMobGroup( int idx = -1 )
    {
        // Any out-of-range index, including the default -1, means a random group; an empty
        // _MobGroupDefines makes Range return 0 and the lookup then throws.
        if(idx < 0 ||  idx >= _MobGroupDefines.Length)
        {
            idx = UnityEngine.Random.Range( 0, _MobGroupDefines.Length );
        }
        var group = GameObject.Instantiate( _MobGroupDefines [idx] );
        group.gameObject.SetActive( true );
        return group;
    }
}
