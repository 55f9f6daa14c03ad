/*
 * Walks the object through the children of points in order, facing each one, and loops back to the
 * first after the last. current_point is a 1-based index, so GetChild uses current_point - 1.
 */
using UnityEngine;

public class monster_run_menu : MonoBehaviour {

    public GameObject points;
    public float speed;

    private int total_points;
    private int current_point;

    void Start()
    {
        current_point = 1;
        total_points = points.transform.childCount;
    }

    void Update()
    {
        if (current_point <= total_points)
        {
            transform.position = Vector3.MoveTowards(transform.position, (points.transform.GetChild(current_point - 1)).transform.position, speed * Time.deltaTime);
            transform.LookAt((points.transform.GetChild(current_point - 1)).transform);

            // A target counts as reached within 0.1 units, then the next child becomes the target.
            if (Vector3.Distance(transform.position, (points.transform.GetChild(current_point - 1)).transform.position) < 0.1f)
            {
                current_point++;
            }
        }
        else
        {
            // The reset frame does not move the object. If points has no children, this branch
            // runs every frame and the object stays put.
            current_point = 1;
        }
    }
}
