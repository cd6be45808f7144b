/*
 * Starts tweens by adding a new UnityTween component to the target object for each call. Each
 * component carries a single tween descriptor for position, alpha, scale or rotation. Position,
 * scale and rotation use the shared ease field, which Awake sets to EaseInCubic. Alpha always uses
 * EaseInCubic. When shouldFinalizePosition is set, a position tween also starts a coroutine on
 * this component. After the duration, that coroutine snaps the object to the exact target and
 * removes that tween component.
 */
using UnityEngine;
using System.Collections;

public class TransformAnimator : MonoBehaviour {

    /// <summary>
    /// When true, position tweens end with an exact snap to the target and the removal of their
    /// tween component.
    /// </summary>
    public bool shouldFinalizePosition;
    public Ease ease;

    void Awake(){
        // Runs before any tween starts, so any inspector value for ease is replaced here.
        ease = Ease.EaseInCubic;
    }

    public void animateGameObject(GameObject gameObj, Vector3 targetPosition, float animationDuration){
        addTweenComponentAndFinalizePosition(gameObj, targetPosition, animationDuration);
    }


    /// <summary>
    /// Uses a fixed EaseInCubic rather than the ease field, and nothing removes this component
    /// afterwards.
    /// </summary>
    public void animateGameObjectAlpha(GameObject gameObj, float targetAlpha, float animationDuration){
        TweenAlphaObject tao = new TweenAlphaObject();
        tao.tweenValue = targetAlpha;
        tao.totalTime = animationDuration;
        tao.ease = Ease.EaseInCubic;

        TweenAlphaObject[] alphaTweens = new TweenAlphaObject[1]{tao}; 

        gameObj.AddComponent<UnityTween>().alphas = alphaTweens;

    }

    public void animateGameObjectScale(GameObject gameObj, Vector3 targetScale, float animationDuration){
        TweenScaleObject tso = new TweenScaleObject();
        tso.tweenValue = targetScale;
        tso.totalTime = animationDuration;
        tso.ease = ease;
        
        TweenScaleObject[] scaleTweens = new TweenScaleObject[1]{tso}; 

        gameObj.AddComponent<UnityTween>().scales = scaleTweens;

    }

    public void animateGameObjectRotation(GameObject gameObj, Vector3 rotation, float animationDuration){
        TweenRotationObject tro = new TweenRotationObject();
        tro.tweenValue = rotation;
        tro.totalTime = animationDuration;
        tro.ease = ease;

        TweenRotationObject[] rotationTweens = new TweenRotationObject[1]{tro}; 

        gameObj.AddComponent<UnityTween>().rotations = rotationTweens;

    }



    /// <summary>
    /// The returned component is passed on so the coroutine destroys exactly the tween it created,
    /// not another UnityTween on the same object.
    /// </summary>
    private void addTweenComponentAndFinalizePosition(GameObject gameObj, Vector3 targetPosition, float animationDuration){
        UnityTween tweenComponent = addUnityTweenComponent(gameObj, targetPosition, animationDuration);

        if (shouldFinalizePosition) {
            StartCoroutine(finalizeGameObjectPosition(gameObj, tweenComponent, targetPosition, animationDuration));
        }   
    }

    private UnityTween addUnityTweenComponent(GameObject gameObj, Vector3 targetPosition, float animationDuration){
        TweenPositionObject tpo = new TweenPositionObject();
        tpo.tweenValue = targetPosition;
        tpo.totalTime = animationDuration;
        tpo.ease = ease;

        TweenPositionObject[] positionTweens = new TweenPositionObject[1]{tpo}; 

        UnityTween tweenComponent = gameObj.AddComponent<UnityTween>();
        tweenComponent.positions = positionTweens;
        return tweenComponent;
    }

    /// <summary>
    /// Waits the same time as the tween, then sets the final position so any rounding in the eased
    /// motion leaves no offset.
    /// </summary>
    private IEnumerator finalizeGameObjectPosition(GameObject gameObj, UnityTween tweenComponent, Vector3 finalizedPosition, float waitDuration) {
        yield return new WaitForSeconds(waitDuration);

        gameObj.transform.position = finalizedPosition;

        if(tweenComponent != null){
            Debug.Log("Destroying component");
            // Disabling first stops the tween from updating for the rest of this frame, because
            // Destroy takes effect only at the end of the frame.
            tweenComponent.enabled = false;
            Destroy(tweenComponent);
        }
        
    }

    /// <summary>
    /// Unlike the position version, this looks up the first UnityTween on the object, which may not
    /// be the scale tween.
    /// </summary>
    private IEnumerator finalizeGameObjectScale(GameObject gameObj, Vector3 finalizedScale, float waitDuration) {
        yield return new WaitForSeconds(waitDuration);
        
        gameObj.transform.localScale = finalizedScale;
        UnityTween tweenComponent = gameObj.GetComponent<UnityTween>();

        if(tweenComponent != null){
            tweenComponent.enabled = false;
            Destroy(tweenComponent);
        }
        
    }
}
