/*
 * Extension methods that put a transform under an existing object found by name or by tag. When no
 * such object exists, they create an empty one to serve as the parent.
 */
using System;
using UnityEngine;

public static class ParentToSelectedObject
{
    public static void ParentToObject(this Transform trans, string targetName)
    {
        GameObject target = GameObject.Find(targetName);
        if (target)
        {
            //parent to end object
            trans.parent = target.transform;
        }
        else
        {
			GameObject parent = new GameObject(targetName);
			trans.parent = parent.transform;
        }
    }

    public static void ParentToObjectWithTag(this Transform trans, string tagName)
    {
        GameObject target = GameObject.FindGameObjectWithTag(tagName);
        if (target)
        {
            //parent
            trans.parent = target.transform;
        }
        else
        {
			// The created holder is named with the upper-cased tag and given the tag itself, so
			// later calls find it instead of making another. Unity throws if the tag is not
			// defined in the project.
			GameObject parent = new GameObject(tagName.ToUpper());
			parent.tag = tagName;
			trans.parent = parent.transform;
        }
    }
}
