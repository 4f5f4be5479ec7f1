/*
 * Builds a quadratic Bezier arc from startPos to targetPos and can lay SpheresCount preview
 * spheres along it. The control point sits above the midpoint between this object and the target,
 * at half their distance. Start and Update copy the end points from the start and target
 * transforms when those are assigned. The curve is rebuilt when targetPos differs from
 * targetLastPosition, and the spheres move onto it on those frames while the preview is on.
 * ShowPreview creates spheres on demand, and HidePreview parks them at -9999 on each axis.
 */
using UnityEngine;

public class SplineMove : MonoBehaviour
{
    public Transform   start;
	public Vector3     startPos;
    public Transform   target;
    public Vector3     targetPos;

    public int SpheresCount;

    private Vector3 targetLastPosition;

    private Vector3 center;
    public Bezier3 curve;

    private float timer;

    public GameObject spherePrefab;

    public bool displayPreview = false;
    private GameObject[] spheres;

    private bool isPreviewEnabled;

	// Use this for initialization
	void Start ()
    {
        // Scenes at build index 5 or above force 40 spheres, overriding the inspector value.
        if (Application.loadedLevel >= 5)
        {
            SpheresCount = 40;
        }

        if(start != null)
        {
            startPos = start.position;
        }
        else if(startPos == Vector3.zero)
        {
            startPos = transform.position;
        }

        if(target != null) 
        {
            targetPos = target.position;
        }

        changeBezier();

        if(!displayPreview)
        {
            isPreviewEnabled = false;
        }
        else
        {
            spheres = new GameObject[SpheresCount];

            for(int i = 0; i < SpheresCount; i++)
            {
                // The spheres wait out of view until a frame where the target has moved.
                spheres[i] = Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity) as GameObject;
            }

            isPreviewEnabled = true;
        }

        if(target != null)
        {
            targetLastPosition = target.position;
        }
        else
        {
            targetLastPosition = targetPos;
        }
	}

	// Update is called once per frame
	void Update () 
    {
        if (target != null)
        {
            targetPos = target.position;
        }

        if (start != null)
        {
            // A moved start does not trigger a rebuild by itself. It enters the curve on the next
            // rebuild.
            if (start.position != startPos)
            {
                startPos = start.position;
            }
        }

        // targetLastPosition is refreshed only while the preview is on. With it off, once the
        // target moves, the curve is rebuilt every frame.
        if(targetPos != targetLastPosition)
        {
            changeBezier();
        }

        if(isPreviewEnabled)
        {
            if(targetPos != targetLastPosition)
            {
                for(int i = 0; i < spheres.Length; i++)
                {
                    // t = i*0.1/(count/10); with 40 spheres the divisor is 4, so t runs from 0 to
                    // 0.975.
                    spheres[i].transform.position = curve.GetPoint((i * 0.1f) / (spheres.Length / 10f));
                }
            }

            if(target != null)
            {
                targetLastPosition = target.position;
            }
            else
            {
                targetLastPosition = targetPos;
            }
        }
	}

    private void changeBezier()
    {
        // The midpoint and height come from this object's position, while the curve itself starts
        // at startPos. With this object at the origin and the target at (10,0,0), center is
        // (5,5,0).
        var distanceVec = targetPos - transform.position;
        var halfPos = Vector3.MoveTowards(transform.position, targetPos, distanceVec.magnitude / 2);

        center = halfPos + Vector3.up * distanceVec.magnitude / 2;
        curve = new Bezier3(startPos, center, targetPos);
    }

    /// <summary>
    /// Existing spheres are reused. They move onto the curve on the next frame the target moves.
    /// </summary>
    public void ShowPreview()
    {
        if(spheres == null)
        {
            spheres = new GameObject[SpheresCount];
            
            for (int i = 0; i < SpheresCount; i++)
            {
                spheres[i] = Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity) as GameObject;
            }
        }

        isPreviewEnabled = true;
    }

    public void HidePreview()
    {
        isPreviewEnabled = false;

        // Before ShowPreview, with displayPreview off, there are no spheres to hide.
        for (int i = 0; spheres != null && i < spheres.Length; i++)
        {
            spheres[i].transform.position = new Vector3(-9999, -9999, -9999);
        }
    }
}

/// <summary>
/// A quadratic Bezier with end points a and c and control point b.
/// </summary>
public class Bezier3
{
    public Vector3 a, b, c;

    public Bezier3(Vector3 a, Vector3 b, Vector3 c)
    {
        this.a = a;
        this.b = b;
        this.c = c;
    }

    public virtual Vector3 GetPoint(float t)
    {
        // This computes (1-t)²a + 2t(1-t)b + t²c. For a (0,0,0), b (5,5,0), c (10,0,0) and t 0.5,
        // it gives (5,2.5,0): half the control height.
        var it = 1f - t;
        var itit = it * it;
        var ttit2 = 2 * t * it;
        var tt = t * t;
        return new Vector3(a.x * itit + b.x * ttit2 + c.x * tt,
                           a.y * itit + b.y * ttit2 + c.y * tt,
                           a.z * itit + b.z * ttit2 + c.z * tt);
    }
}
