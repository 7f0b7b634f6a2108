/*
 * Vector helpers: a unit direction between two points, a 0–360 degree turn angle and a
 * nearest-object search.
 */
using SA.Common.Pattern;
using System.Collections.Generic;
using UnityEngine;

public class AlgorithmMgr : Singleton<AlgorithmMgr>
{
    public Vector3 DirVecCalc(Vector3 stand, Vector3 target)
    {
        // Points from target toward stand.
        return (stand - target).normalized;
    }

    public float ContAngle(Vector3 fwd, Vector3 targetDir)
    {
        float angle = Vector3.Angle(fwd, targetDir);

        // Vector3.Angle only gives 0–180, so targets on the negative side of up map to 360 minus
        // the angle, e.g. 90 becomes 270, and a result at 360 wraps to 0.
        if (AngleDir(fwd, targetDir, Vector3.up) == -1)
        {
            angle = 360.0f - angle;

            if (angle > 359.9999f)
            {
                angle -= 360.0f;
            }

            return angle;
        }
        return angle;
    }

    public int AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        // The sign of the cross product's dot with up gives the side: 1, -1, or 0 when the vectors
        // are parallel.
        float dir = Vector3.Dot(perp, up);

        if (dir > 0.0f)
        {
            return 1;
        }
        else if (dir < 0.0f)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    public GameObject BubbleSort(List<GameObject> list, GameObject standobj)
    {


        //빅오표기 : Ov(N^2)
        List<GameObject> target = list;

        // The first pass (i = 0) swaps any closer object into slot 0, so target[0] ends as the
        // nearest to standobj; the passed list is reordered in place and an empty list throws on
        // target[0].
        for (int i = 0; i < target.Count; i++)
        {
            for (int j = 0; j < target.Count - 1; j++)
            {
                float f1 = Vector3.Distance(standobj.transform.position, target[i].transform.position);
                float f2 = Vector3.Distance(standobj.transform.position, target[j + 1].transform.position);
                if (f1 > f2)
                {
                    GameObject tmp = target[i];
                    target[i] = target[j + 1];
                    target[j + 1] = tmp;
                }
            }
        }

        return target[0];
    }

}
