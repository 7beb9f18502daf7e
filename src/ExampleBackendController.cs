/*
 * A test screen for the account backend. The Register and Login buttons read the input fields and
 * call the backend's promise chain, then print either the returned user info or the failure value
 * with its type.
 */
using UnityEngine;
using UnityEngine.UI;
using VALROVIA.Server.BackendAPI;

[RequireComponent (typeof (AccountBackend))]
public class ExampleBackendController : MonoBehaviour
{
    public InputField Email;
    public InputField Password;
    public Text Result;
    private IAccountBackend m_Backend;

    void Awake ()
    {
        m_Backend = GetComponent<AccountBackend> ();
    }

    void DummyCallback (UserInfo result)
    {
        Result.text = ">>> Called back UserInfo: " + "UserInfo: \n" + result;
    }

    /// <summary>
    /// The value may be a BackendErrorCode, an exception or the raw page data of a failed user-info
    /// request, which is why its type is shown.
    /// </summary>
    void Failure (object error)
    {
        Result.text = "Failure : " + error + " " + error.GetType ();
    }

    public void OnClickRegister ()
    {
        Result.text = "Registering....";
        m_Backend.RegisterAccount( GetEmail(), true, true).
            Then(x => DummyCallback(x)).
            Fail(x => Failure(x));
    }

    public void OnClickLogin ()
    {
        Result.text = "Loging in...";
        m_Backend.Login( GetEmail(), GetPassword()).
            Then(x => DummyCallback(x)).
            Fail(x => Failure(x));
    }

    private string GetEmail()
    {
        return Email.text;
    }

    private string GetPassword()
    {
        return Password.text;
    }
}
