using UnityEngine;
using UnityEngine.UI;

public class C2TDemo : MonoBehaviour
{
    // csv 데이터를 여기에 드래그해서 넣으시면 됩니다.
    // csv data target
    public TextAsset csv;

    // input field 
    public InputField input;

    // out text
    public Text output;

    /// <summary>
    /// Prefills the input field with the CSV when one is assigned.
    /// </summary>
    public void Start()
    {
        input.text = string.Empty;
        output.text = string.Empty;
        if (csv != null)
        {
            input.text = csv.text;
        }
    }

    public void Generate()
    {
        // Does nothing for empty input. Otherwise it generates code for a class named
        // "SampleTable".
        if (string.IsNullOrEmpty(input.text))
            return;

        string content = TableCodeGen.Generate(input.text, "SampleTable");
        output.text = content;
    }
}
