/*
 * At start, spawns a numbered label for this squad under worldCanvas, one unit above the object,
 * and hands its Image to the TroopHandler on the same object. Each frame it turns the label toward
 * mainCamera.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateObjectUI : MonoBehaviour
{
       public GameObject objectUI;
       public Canvas worldCanvas;
       public Camera mainCamera;
       protected Image uiImage;
       public int squadNumber;

       // Start is called before the first frame update
       void Start()
       {
              uiImage = Instantiate(objectUI, worldCanvas.transform).GetComponent<Image>();
              uiImage.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 1, gameObject.transform.position.z);

              uiImage.GetComponentInChildren<Text>().text = $"{squadNumber}";

              gameObject.GetComponent<TroopHandler>().setUIimage(uiImage);
       }

       // Update is called once per frame
       void Update()
       {
              Vector3 cameraDirection = (mainCamera.transform.position - transform.position);
              // LookRotation aims the image at the camera, and the extra 180° turn makes its
              // front, not its back, face the viewer.
              uiImage.transform.rotation = Quaternion.LookRotation(cameraDirection) * Quaternion.Euler(0, 180, 0);
       }
}
