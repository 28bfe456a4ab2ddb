using UnityEngine;

namespace pelvitor
{
    public class GameBootScript : MonoBehaviour
    {
        
        // Use this for initialization
        void Awake()
        {
            Application.targetFrameRate = 60;
        }

        void Start()
        {
            GP.Init();
        }

        // Update is called once per frame
        void Update()
        {
            // Update first runs after Start, so GP.Init has already run; deactivating keeps the
            // level from loading again.
            Application.LoadLevel("GameLoop");
            gameObject.SetActive(false);
        }
    }
}
