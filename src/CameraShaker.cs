using UnityEngine;

public class CameraShaker : MonoBehaviour
{
    public static CameraShaker Instance { get; private set; }

    private float shakeTimer; //how long the shake has left
    private float shakeIntensity; //how far the camera moves
    private Vector3 restPosition; //where the camera stood before shaking

    private void Awake()
    {
        Instance = this;
    }

    public void ShakeCamera(float intensity, float time)
    {
        if (shakeTimer <= 0) //a new shake, remembers where to go back to
        {
            restPosition = transform.position;
        }
        shakeIntensity = intensity;
        shakeTimer = time;
    }

    private void Update()
    {
        if (shakeTimer > 0)
        {
            shakeTimer -= Time.deltaTime;
            transform.position = restPosition; //back in place once the time is over
            if (shakeTimer > 0) //moves the camera randomly around where it stood
            {
                transform.position += new Vector3(Random.Range(-shakeIntensity, shakeIntensity), Random.Range(-shakeIntensity, shakeIntensity), 0);
            }
        }
    }
}
