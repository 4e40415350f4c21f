using UnityEngine;

public class CameraZoom : MonoBehaviour {
   // Start is called before the first frame update
   void Start()
   {
      float distanceToScreen = 4f; 
      float imageHeight = 0.006f;
      float tAngle = 2f * Mathf.Atan(imageHeight / (2f * distanceToScreen));
      float fieldOfView = tAngle * Mathf.Rad2Deg;
      transform.GetComponent<Camera>().fieldOfView = fieldOfView;
      
      
      //3x28
      float sensorHeight = 0.024f;
      float focalLength = 1f;
      
      float scopeFov = 2 * Mathf.Atan(sensorHeight * 0.5f / focalLength) * Mathf.Rad2Deg;
      // This replaces the field of view set above. 2·atan(0.012) is about 1.375 degrees.
      GetComponent<Camera>().fieldOfView = scopeFov;
   }

   // Update is called once per frame
   void Update()
   {
      
   }
}
