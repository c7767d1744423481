using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Moves this camera toward followTarget each physics step, kept inside a fixed x/y box.
/// </summary>
public class CameraFollowScript : MonoBehaviour
{
    public float dampTime = 0.15f;
    private Vector3 velocity = Vector3.zero;
    public GameObject followTarget;
    private float cameraZ;
    private Vector3 initialPosition;
    private Camera camera;
    public Slider slider;

    // Start is called before the first frame update
    void Start()
    {
        // Stored so ResetPosition can return the camera here later.
        initialPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);

        cameraZ = transform.position.z;
        camera = GetComponent<Camera>();
    }

void FixedUpdate()
    {
        // With no target the camera stays where it is.
        if (followTarget)
        {
            // Определяем границы следующего кадра
            Vector3 nextFrame = followTarget.transform.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, cameraZ));

            // Вычисляем целевую позицию камеры
            Vector3 targetPosition = transform.position + nextFrame;

            
            targetPosition.z = cameraZ;
            // Ограничиваем границы перемещения по x и y

            targetPosition = new Vector3(Mathf.Clamp(targetPosition.x, -4.3f, 3.88f), Mathf.Clamp(targetPosition.y, -2.3f, 2.47f), -10);
            // Плавное перемещение к целевой позиции
            transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, dampTime);
        }
    }


    public void ResetPosition()
    {
        transform.position = initialPosition;
    }

}
