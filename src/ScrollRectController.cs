/*
 * Keeps a vertical ScrollRect scrolled to the selected item in a list of buttons driven by the
 * arrow keys. UpdateSelectedIndex moves the index, and only when the newly selected button is not
 * fully visible does UpdateScrollRect turn that index into a target normalized position. Update
 * then eases the view toward the target every frame. The scrollbar listener works the other way,
 * recomputing the index from whatever position the scrollbar reports.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectController : MonoBehaviour
{
    public ScrollRect scrollRect;
    public List<Button> buttons;
    private int selectedButtonIndex = 0;
    /// <summary>
    /// Seconds SmoothDamp takes to roughly reach the target, so scrolling looks almost immediate.
    /// </summary>
    private float smoothTime = 0.02f;
    private float targetScrollbarValue;
    private float currentVelocity = 0f;

    void Start()
    {
        // Registered before the first target is set, so dragging the scrollbar by hand keeps the
        // index in step with the view.
        scrollRect.verticalScrollbar.onValueChanged.AddListener(OnScrollbarValueChanged);
        UpdateScrollRect();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            UpdateSelectedIndex(-1);
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            UpdateSelectedIndex(1);
        }

        // Runs every frame, even with no key pressed, so the view keeps easing until it reaches
        // targetScrollbarValue.
        scrollRect.verticalNormalizedPosition = Mathf.SmoothDamp(scrollRect.verticalNormalizedPosition, targetScrollbarValue, ref currentVelocity, smoothTime);
    }

    public void UpdateSelectedIndex(int delta)
    {
        int oldIndex = selectedButtonIndex;
        // Clamped, not wrapped: pressing up at index 0 leaves it at 0, and no scroll follows.
        selectedButtonIndex = Mathf.Clamp(selectedButtonIndex + delta, 0, buttons.Count - 1);

        if (selectedButtonIndex != oldIndex)
        {
            RectTransform contentRect = scrollRect.content;
            RectTransform viewportRect = scrollRect.viewport;
            RectTransform buttonRect = buttons[selectedButtonIndex].GetComponent<RectTransform>();

            // Verificar se o botão está dentro dos limites do viewport
            if (!IsRectTransformInsideViewport(buttonRect, viewportRect, contentRect))
            {
                UpdateScrollRect();
            }
        }
    }

    void UpdateScrollRect()
    {
        // Divides the index by the last index to get a fraction down the list, then inverts it
        // because 1 is the top of a vertical ScrollRect. With five buttons, index 1 gives 1/4 =
        // 0.25 and a target of 0.75.
        float newScrollbarValue = (float)selectedButtonIndex / Mathf.Max(1, buttons.Count - 1);
        targetScrollbarValue = 1f - newScrollbarValue;
    }

    public void OnScrollbarValueChanged(float value)
    {
        // Inverse of UpdateScrollRect: with five buttons, a value of 0.75 gives round(0.25 * 4) =
        // 1.
        selectedButtonIndex = Mathf.RoundToInt((1f - value) * (buttons.Count - 1));
        // While the view is easing the value is the easing's own; once it stands still, a new value
        // is the user's drag and becomes the target.
        if (System.Math.Abs(currentVelocity) < 0.01f)
            targetScrollbarValue = value;
    }

    /// <summary>
    /// Only the vertical extent is compared, and the button must lie wholly inside the viewport; a
    /// partly hidden button counts as outside and triggers a scroll.
    /// </summary>
    bool IsRectTransformInsideViewport(RectTransform buttonRect, RectTransform viewportRect, RectTransform contentRect)
    {
        // Calcular os cantos do retângulo do botão em coordenadas mundiais
        Vector3[] buttonCorners = new Vector3[4];
        buttonRect.GetWorldCorners(buttonCorners);

        // Calcular os cantos do retângulo do viewport em coordenadas mundiais
        Vector3[] viewportCorners = new Vector3[4];
        viewportRect.GetWorldCorners(viewportCorners);

        // Encontrar os limites mínimo e máximo no eixo Y do viewport
        float viewportMinY = Mathf.Min(viewportCorners[0].y, viewportCorners[1].y, viewportCorners[2].y, viewportCorners[3].y);
        float viewportMaxY = Mathf.Max(viewportCorners[0].y, viewportCorners[1].y, viewportCorners[2].y, viewportCorners[3].y);

        // Encontrar os limites mínimo e máximo no eixo Y do retângulo do botão
        float buttonMinY = Mathf.Min(buttonCorners[0].y, buttonCorners[1].y, buttonCorners[2].y, buttonCorners[3].y);
        float buttonMaxY = Mathf.Max(buttonCorners[0].y, buttonCorners[1].y, buttonCorners[2].y, buttonCorners[3].y);

        // Verificar se os limites do retângulo do botão estão dentro dos limites do viewport no eixo Y
        return buttonMaxY <= viewportMaxY && buttonMinY >= viewportMinY;
    }
}
