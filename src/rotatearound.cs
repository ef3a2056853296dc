using UnityEngine;

public class rotatearound : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins about the local Y axis at 25 degrees per second, independent of frame rate.
        transform.Rotate(Vector3.up * Time.deltaTime * 25);
    }
}
