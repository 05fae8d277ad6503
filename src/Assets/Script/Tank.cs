using UnityEngine;

public class Tank : Stormtrooper
{
    // Start is called before the first frame update
    private void Start()
    {
        // This skips the trench ray, so the tank drives through StopLines.
        Car = true;
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
}
