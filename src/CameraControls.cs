using UnityEngine;

/// <summary>
/// Zooms the camera in while a screen is open and out again after.
/// </summary>
public class CameraControls : MonoBehaviour
{
    public static CameraControls Instance;

    [SerializeField]
    private Camera _camera;
    [SerializeField]
    private float _zoomedFieldOfView = 30f;

    private float _normalFieldOfView;

    void Awake()
    {
        Instance = this;
        _normalFieldOfView = _camera.fieldOfView;
    }

    public void Zoom(bool zoomIn)
    {
        _camera.fieldOfView = zoomIn ? _zoomedFieldOfView : _normalFieldOfView;
    }
}
