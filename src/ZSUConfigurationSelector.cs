/*
 * Drives a slider dialog that chooses among the Configurations objects. Start sets up the dialog,
 * gives it one snapping tick per configuration and subscribes OnSliderMoved. OnSliderMoved shows
 * either the chosen configuration alone or every configuration up to it.
 */
using UnityEngine;

public class ZSUConfigurationSelector : MonoBehaviour
{
    public GameObject[] Configurations;
    public bool IsCumulative;

    public cytaVio.UI.Utility.Slider.OrientationMode Orientation = cytaVio.UI.Utility.Slider.OrientationMode.Vertical;

    public string Title = string.Empty;

    private cytaVio.UI.Utility.SliderDialog _sliderDialog;
    
    void Start()
    {
        _sliderDialog = GetComponent<ZSUFrameworkControlProxy>().FrameworkControl as cytaVio.UI.Utility.SliderDialog;

        _sliderDialog.WaitsForApply = WaitsForApply;
        _sliderDialog.Orientation = Orientation;
        _sliderDialog.Title = Title;
        
        if (Configurations != null)
        {
            float[] sliderTicks = new float[Configurations.Length];
            for (int index = 0; index < sliderTicks.Length; index++)
            {
                // Ticks are evenly spaced from zero, so with 4 configurations they are 0, 0.25,
                // 0.5 and 0.75.
                sliderTicks[index] = (float)index / Configurations.Length;
            }
            _sliderDialog.Slider.Ticks = sliderTicks;
            _sliderDialog.Slider.SnapsToTicks = true;
        }

        _sliderDialog.Slider.Moved += OnSliderMoved;
        // Called once with no message so that the starting slider value sets visibility before any
        // move.
        OnSliderMoved(null);
    }
    
    private void OnSliderMoved(cytaVio.UI.FrameworkMessage message)
    {
        if (Configurations == null)
        {
            return;
        }

        // Truncation maps a tick value back to its index, for example 4 × 0.5 = 2.
        int index = (int)(Configurations.Length * _sliderDialog.Slider.Value);
        for (int i = 0; i < Configurations.Length; ++i)
        {
            Configurations[i].SetActiveRecursively(IsCumulative ? i <= index : i == index);
        }
    }
    
    public bool WaitsForApply;
}
