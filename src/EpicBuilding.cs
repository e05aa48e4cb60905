/*
 * Updates one epic building's look. Init must run first to store the obstacle and the collider.
 * Each CheckForUpgrade then takes the current texture from the controller and adds any extra
 * prefab. On the last sprite it locks the building as complete; otherwise it re-enables the
 * collider.
 */
using TimeManagerEngine;
using UnityEngine;

public class EpicBuilding : MonoBehaviour
{
    private MeshCollider _meshCollider;
    private bool _compliteTask;
    private TimeManagerEngine.Obstacle _epicBuildObject;
    private Texture _currentTexture;

    public bool CompliteTask
    {
        get { return _compliteTask; }
    }

    public void Init(TimeManagerEngine.Obstacle epicBuild)
    {
        _meshCollider = gameObject.GetComponent<MeshCollider>();
        _epicBuildObject = epicBuild;
    }

    public void CheckForUpgrade()
    {
        _currentTexture = EpicBuildingsController.Instance.GetSpriteByLevel();
        var additionalGaemObject = EpicBuildingsController.Instance.GetAdditionalGameObject(_epicBuildObject.ObjectType);

        if (additionalGaemObject != null)
        {
            // The prefab is created as a child of this building, so each call with a prefab adds
            // another copy.
            Instantiate(additionalGaemObject, transform);
        }

        if (EpicBuildingsController.Instance.LastSprite)
        {
            _epicBuildObject.spriteObject.SetSprite(_currentTexture.name);
            // Once the final sprite is shown, the collider is switched off and CompliteTask
            // reports true.
            gameObject.GetComponent<Collider>().enabled = false;
            _compliteTask = true;
        }
        else
        {
            _epicBuildObject.spriteObject.SetSprite(_currentTexture.name);
            ActivateCollider();
        }
    }

    private void ActivateCollider()
    {
        gameObject.GetComponent<Collider>().enabled = true;
    }
}
