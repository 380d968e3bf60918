using UnityEngine;

public class rotate : MonoBehaviour
{
    private float amount;
    private int frame;



    // Start is called before the first frame update
    void Start()
    {
        transform.Rotate(0, 1f, 0);

        amount = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        // This turns 1 degree per frame, so the spin speed depends on frame rate.
        transform.Rotate(0, 1f, 0);
        // The item moves 0.25 units per second, so each ten-frame leg covers 10 × 0.25 ×
        // deltaTime.
        transform.Translate(new Vector3(0, amount, 0) * Time.deltaTime * 0.25f);
        // every tenth frame, reverse the bobbing direction
        if (Time.frameCount % 10 == 1)
        {
            amount = -amount;
        }


    }
}
