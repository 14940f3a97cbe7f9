/*
 * Each frame, places the LineRenderer vertices at LinePoints. While the scene's Human has
 * isCathFish set and isGetFish not true, the last vertex follows the first found Fish instead of
 * its point.
 */
using UnityEngine;

public class LineRod : MonoBehaviour {

    public LineRenderer Line;
    public Transform[] LinePoints;
    Vector3 FishPosition;
    void Start()
    {
        
    }

	void Update () {
        if (FindObjectOfType<Human>().isCathFish && FindObjectOfType<Human>().isGetFish != true)
        {
			
            // If no Fish exists, the line keeps last frame's positions.
            if (FindObjectOfType<Fish>() != null)
            {
                FishPosition = FindObjectOfType<Fish>().gameObject.transform.position;
                for (int i = 0; i < LinePoints.Length; i++)
                {
                    if (i == LinePoints.Length - 1)
                    {
                        Line.SetPosition(i, FishPosition);
                    }
                    else
                    {
                        Line.SetPosition(i, LinePoints[i].position);
                    }

                }
            }
        }
        else
        {
            for (int i = 0; i < LinePoints.Length; i++)
            {
                Line.SetPosition(i, LinePoints[i].position);

            }
        }
      
	}
}
