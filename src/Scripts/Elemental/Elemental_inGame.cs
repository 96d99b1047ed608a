/*
 * Handles a clickable elemental in the scene: owned ones usually vanish at start, and clicking
 * this object's collider either dismisses an owned one or, for a new one, awards 250 XP and
 * records it as found. Every removal path hides the object and then destroys it after one second.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Elemental_inGame : MonoBehaviour
{
    public int ElementalId;
    
    private string elementalAnimPath = "Elemental/anim/anim_elemental_";
    [SerializeField] private LayerMask clickableLayerMask;

    // Animation
    private Animator animator;
    private AnimationClip elementalAnimation;
    public bool isAnimated = false;
    public GameObject explosionPrefab;
    AnimatorOverrideController animatorOverride;

    void Awake()
    {
        if (isAnimated == true)
        {
            animator = this.gameObject.GetComponent<Animator>();
        }
    }
    void Start()
    {
        // Random.Range(0, 4) returns 0 to 3, so an owned elemental stays visible only when it
        // rolls 2, one start in four; unowned ones always stay.
        if (PlayerManager.Instance.ElementalIsOwned(ElementalId) && Random.Range(0, 4) != 2)
        {
            this.gameObject.SetActive(false);
            Destroy(this.gameObject, 1);
        }
    }

    void OnEnable()
    {
        if (isAnimated == true)
        {
            // Relies on the animator from Awake, which is only fetched when isAnimated is set; the
            // override replaces the clip named anim_elemental_inRoom with the one at, for
            // ElementalId 3, Elemental/anim/anim_elemental_3.
            animatorOverride = new AnimatorOverrideController(animator.runtimeAnimatorController);
            animator.runtimeAnimatorController = animatorOverride;
            string animClipPath = elementalAnimPath + ElementalId;
            animatorOverride["anim_elemental_inRoom"] = LoadAnimation(animClipPath);
        }
    }

    AnimationClip LoadAnimation(string path)
    {
        Debug.Log(path);
        return Resources.Load<AnimationClip>(path);
    }

    void Update()
    {
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Casting along Vector2.zero returns the collider under the click point itself,
            // limited to clickableLayerMask; clicks over UI already returned above.
            Collider2D hit = Physics2D.Raycast(mousePosition, Vector2.zero, Mathf.Infinity, clickableLayerMask).collider;

            if (hit != null && hit.gameObject == gameObject)
            {
                if (PlayerManager.Instance.ElementalIsOwned(ElementalId))
                {
                    AudioManager.Instance?.PlayUISound("elementalFound");

                    if (explosionPrefab != null)
                        Instantiate(explosionPrefab, transform.position, Quaternion.identity);
                    {
                        // This braced block is not part of the if above, which covers only
                        // Instantiate, so it hides and destroys the object whether or not a prefab
                        // is set.
                        this.gameObject.SetActive(false);
                        Destroy(this.gameObject, 1);
                    }
                }
                else
                {
                    HandleElementalClick();
                }
            }
        }
    }

    void HandleElementalClick()
    {
        try
        {
            Debug.Log($"Elemental {ElementalId} clicked!");
            AudioManager.Instance?.PlayUISound("elementalFound");
            PlayerManager.Instance.ReceiveXP(250);
            if (explosionPrefab != null)
                Instantiate(explosionPrefab, transform.position, Quaternion.identity);
            {
                this.gameObject.SetActive(false);
                PlayerManager.Instance.ElementalFound(ElementalId);
                Destroy(this.gameObject, 1);
            }
        }
        catch (System.Exception e)
        {
            // If any step fails, the object is still hidden and destroyed so it cannot be clicked
            // again.
            Debug.LogError($"Elemental click failed: {e.Message}");
            // Ensure the object is destroyed even if there's an error
            if (gameObject != null)
            {
                gameObject.SetActive(false);
                Destroy(gameObject, 1f);
            }
        }
    }
}
