/*
 * Waits a tenth of a second, then copies the terminal's password into the text mesh.
 */
using UnityEngine;
using System.Collections;

public class GMP_displaTerminalCode : MonoBehaviour
{

    public TextMesh _text;

    public HM_codeTerminalMaster terminal;

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);

        _text.text = terminal.password;
    }
}
