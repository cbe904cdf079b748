/*
 * Gathers every BasicMove under this object's parent, orders them from highest to lowest x
 * position, and copies the enabled settings onto each; the time offset grows with rank so the
 * movers are staggered from right to left.
 */
using UnityEngine;
using System.Linq;

// This script offset all the children of the parent with the same animation offset
public class BasicMoveMultipleOffset : MonoBehaviour 
{    
    public bool useTimeOffset;
    public float timeOffset;
    
	public bool useSpeed;
	public float speed;


	public bool useForwardAnimCurve;
    public AnimationCurve forwardCurve;

    public bool useBackawrdAnimCurve;
    public AnimationCurve backwardCurve;
    
    void Awake()
    {
        // Retrieve all the siblings basicMove script
        BasicMove[] _basicMoveArray = transform.parent.GetComponentsInChildren<BasicMove>();
        // Transforms are collected so the query can sort by world x; each sorted entry is then
        // mapped back to its BasicMove.
        Transform[] _siblingTransforms = new Transform[_basicMoveArray.Length];
        for (int i = 0; i< _basicMoveArray.Length; i++)
        {
            _siblingTransforms[i] = _basicMoveArray[i].transform;
        }
            
        // Order the array
        var xQuery = from go in _siblingTransforms
            orderby go.transform.position.x descending           
            select go; 
        var ordered = xQuery.ToList();


        BasicMove[] basicScripts = new BasicMove[_basicMoveArray.Length];
        for (int i = 0; i < _siblingTransforms.Length; i++)
        {
            basicScripts[i] = ordered[i].GetComponent<BasicMove>();
            
            if(useTimeOffset)
            {
            	// With timeOffset 0.5 and movers at x 4, 2 and 0, they get offsets 0, 0.5 and 1.
            	basicScripts[i].timeOffset = i * timeOffset;
            }
            
            if(useSpeed)
            {
            	basicScripts[i].speed = speed;
            }
            
            if(useForwardAnimCurve)
            {
                basicScripts[i].forwardCurve = forwardCurve;
            }

            if(useBackawrdAnimCurve)
            {
                basicScripts[i].backwardCurve = backwardCurve;
            }
        }
    }
}
