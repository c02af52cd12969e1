/*
 * Loads a fixed list of prefabs from Resources once in Awake and caches them in a dictionary keyed
 * by each prefab's own name, not by its load path. GetResource then looks them up by converting an
 * enum value to its name, so callers get null rather than an exception for a name that was never
 * loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourcesManager : MonoBehaviour
{
    public Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
	// Use this for initialization
	void Awake()
    {
        AddResource("Prefabs/Enemy/Fly_Enemy");
        AddResource("Prefabs/Enemy/Bird_Enemy");
        AddResource("Prefabs/Enemy/UFO_Enemy");
        AddResource("Prefabs/Enemy/Soul_Enemy");
        AddResource("Prefabs/Prop/Rocket_Prop");
        AddResource("Prefabs/Prop/Wing_Prop"); 
        AddResource("Prefabs/Prop/Sweet_Prop");
        AddResource("Prefabs/Prop/Spring_Prop"); 
        AddResource("Prefabs/Prop/ProtectionCover_Prop");
        AddResource("Prefabs/Prop/Magnet_Prop"); 
        AddResource("Prefabs/Prop/Lollipop_Prop");
        AddResource("Prefabs/Pedal/Fixed_Pedal");
        AddResource("Prefabs/Pedal/Move_Pedal"); 
        AddResource("Prefabs/Pedal/Broken_Pedal");
        AddResource("Prefabs/Pedal/Stage_Pedal"); 
        AddResource("Prefabs/Other/Star"); 
        AddResource("Prefabs/Prop/ExcludeMagnet_Prop");
        //特效
        AddResource("Prefabs/Effects/AccountEnemyShowEfc");
        AddResource("Prefabs/Effects/BrokenEfc");
        AddResource("Prefabs/Effects/ScoreLineEfc");
        //武器
        AddResource("Prefabs/Bullet/Player_Bullet");
    }

    /// <summary>
    /// Keys come from the asset name, so two paths ending in the same file name collide and the
    /// first one loaded is kept.
    /// </summary>
    public void AddResource(GameObject resource)
    {
        if (!resources.ContainsKey(resource.name))
        {
            resources.Add(resource.name, resource);
        }
    }
    public void AddResource(string resourceURL)
    {
        AddResource(Resources.Load<GameObject>(resourceURL));
    }

    /// <summary>
    /// The lookup only succeeds when the enum member's text equals a loaded prefab's name;
    /// otherwise null is returned.
    /// </summary>
    public GameObject GetResource(ResourceName resourceName)
    {
        if (resources.ContainsKey(resourceName.ToString()))
        {
            return resources[resourceName.ToString()];
        }
        return null;
    }
}
