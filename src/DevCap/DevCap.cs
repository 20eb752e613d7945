/*
 * Captures the screen, either after a device shake or on request, and uploads it as a PNG form
 * post, optionally fetching a token and cookie first. A single MonoBehaviour instance, registered
 * in Awake, runs all the work as coroutines; the static entry points forward to it or report
 * InstanceIsNull through the request callback. The capture routines set isCapturing, read the
 * frame at end of frame, then wait on UploadRoutine, which sets isUploading and polls a WWW until
 * it is done or times out. Results reach callers only through each request's endCallback, via
 * SafeCallback.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using DevCap.CSShare;
namespace DevCap

{

public class DevCap : MonoBehaviour
{
    /// <summary>
    /// Sent as the User-Agent header on uploads when not empty, replacing any value that came with
    /// the form headers.
    /// </summary>
    public static string uploadUserAgent = string.Empty;
    /// <summary>
    /// Seconds the token request may run before it is reported as UploadTimeOut.
    /// </summary>
    public static float uploadLimitTime = 10.0f;
    /// <summary>
    /// When true, shake captures fetch a token first, and uploads carry Cookie and Referer headers.
    /// </summary>
    public static bool requireToken = true;

    /// <summary>
    /// These texts are passed as the message argument of failed callbacks.
    /// </summary>
    public class ErrorMessage
    {
        public const string InstanceIsNull     = "[DevCap]Behaviour instance is null.";
        public const string UploadTimeOut      = "[DevCap]Image uploading was timeout.";
        public const string CaptureTimeOut     = "[DevCap]Screen capturing was timeout.";
        public const string ImageInvalid       = "[DevCap]Requested image is null or empty.";
        public const string UploadingNow       = "[DevCap]Tool is uploading other image now.";
        public const string CapturingNow       = "[DevCap]Tool is capturing other image now.";
        public const string ExceptionOccured   = "[DevCap]Exception occured in creating www.";
    }

    /// <summary>
    /// text carries the response body on success or an error message on failure; cookie is filled
    /// only by the token request, from its Set-Cookie header, and is null otherwise.
    /// </summary>
    public delegate void UploadEndEvent(bool success, string text, string cookie);

    private const string COOKIE_KEY = "Set-Cookie";

    /// <summary>
    /// The one live component, set in Awake and cleared in OnDestroy.
    /// </summary>
    private static DevCap instance;
    /// <summary>
    /// Holds the last token fetched successfully; being static, it survives a failed fetch and is
    /// copied into each token upload.
    /// </summary>
    public static string token;

    [SerializeField]
    private bool dontDestroyOnLoad = true;

    /// <summary>
    /// Spans both capture and upload; set and cleared only by the capture routines.
    /// </summary>
    private bool isCapturing;

    /// <summary>
    /// Spans only the upload itself, and also blocks StartUpload and shake triggers.
    /// </summary>
    private bool isUploading;

    private string ssMessage = string.Empty;

    /// <summary>
    /// Counts consecutive frames of strong acceleration for IsCaptureTriggerOn.
    /// </summary>
    private int shakeFrameCount;

    public static void CaptureAndUploadRequest(DevCapRequest request)
    {
        // When the feature is off, the call returns without invoking the callback.
        if (!DevCapProject.DevCapEnable) { return; }

        if (instance != null && request != null)
        {
            instance.StartCaptureAndUpload(request);
        }
        else
        {
            // A null request also lands here, but SafeCallback then has no callback to call.
            SafeCallback(request, false, ErrorMessage.InstanceIsNull);
        }
    }

    public static void UploadRequest(DevCapRequest request, Texture2D image)
    {
        // Unlike CaptureAndUploadRequest, a null request is dropped here before the instance
        // check.
        if (!DevCapProject.DevCapEnable || request == null) { return; }

        if (instance != null)
        {
            instance.StartUpload(request, image);
        }
        else
        {
            SafeCallback(request, false, ErrorMessage.InstanceIsNull);
        }
    }

    public static WWWForm CreateWWWForm(Texture2D image, DevCapRequest request = null)
    {
        // image must be non-null; it is encoded to PNG on every call.
        return CreateWWWForm(image.EncodeToPNG(), request);
    }

    public static WWWForm CreateWWWForm (byte[] pngBytes, DevCapRequest request = null)
    {
        var form = new WWWForm();
        form.AddBinaryData(BinaryKey.Image, pngBytes);
        // Every key in FieldKey.All is added, with null values sent as empty strings, so the form
        // always carries the full field set.
        foreach (string key in FieldKey.All)
        {
            string value = DevCapProject.KeyToFieldValue(key, request);
            form.AddField(key, (value != null) ? value : string.Empty);
        }

        return form;
    }

    public static Dictionary<string, string> CreateWWWHeaders(Dictionary<string, string> formHeaders, Dictionary<string, string> otherHeader = null)
    {
        // Copies formHeaders so the form's own dictionary is left unchanged; later writes override
        // in order, User-Agent first and then each otherHeader entry, so otherHeader wins on a
        // clash.
        var headers = new Dictionary<string, string>(formHeaders);

        if (!string.IsNullOrEmpty (uploadUserAgent)) {
            headers ["User-Agent"] = uploadUserAgent;
        }

        if (otherHeader != null)
        {
            foreach (var pair in otherHeader)
            {
                headers[pair.Key] = pair.Value;
            }
        }

        return headers;
    }

    public static string GetResponseToCookie(Dictionary<string, string> responseHeaders)
    {
        foreach (string key in responseHeaders.Keys)
        {
            // Compares lower-cased names, so "set-cookie" and "SET-COOKIE" both match; the first
            // match is returned, or an empty string when none exists.
            if (key.ToLower() == COOKIE_KEY.ToLower())
            {
                return responseHeaders[key].ToString();
            }
        }

        return string.Empty;
    }

    private static void SafeCallback(DevCapRequest request, bool success, string message, string cookie = null)
    {
        // message and cookie go straight to the callback; without a callback, nothing is reported.
        if (request != null && request.endCallback != null)
        {
            request.endCallback(success, message, cookie);
        }
        else if (!success && DevCapProject.OutputLogMessage)
        {
        }
    }

    private void Awake()
    {
        if (!DevCapProject.DevCapEnable)
        {
            // With the feature off, the component removes itself, so Update never runs.
            Destroy(this);
            return;
        }

        if (instance != null)
        {
            // A second copy destroys only its component, leaving the registered instance and its
            // game object in place.
            Destroy(this);
            return;
        }

        instance = this;

        if (instance == null)
        {
            Destroy(gameObject);
            return;
        }

        // Keeps the component alive across scene loads when the serialized flag is set.
        if (dontDestroyOnLoad) { DontDestroyOnLoad(gameObject); }
    }

    /// <summary>
    /// Clears the static reference only when the live instance itself is destroyed; a rejected
    /// duplicate leaves it in place.
    /// </summary>
    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    private void Update()
    {
        if (!DevCapProject.DevCapEnable) { return; }

        if (IsCaptureTriggerOn()) {
            // A shake uploads to DefaultUploadURL, and this callback only records a status line in
            // ssMessage.
            var uploadRequest = DevCapRequest.Create (
                    DevCapProject.DefaultUploadURL,
                    string.Empty,
                    null,
                    (bool success, string text, string response_cookie) => {
                        if (success) {
                            ssMessage = string.Format ("Uploaded successfully ({0})", text);
                        } else {
                            ssMessage = string.Format ("Uploaded failed ({0})", text);
                        }
                    }
                );
            if (requireToken) {
                // The token request goes to the same URL; this callback only reports failure,
                // while success is handled by the handler appended in
                // CaptureAndUploadWithTokenRoutine.
                var tokenRequest = DevCapRequest.Create (
                    DevCapProject.DefaultUploadURL,
                    string.Empty,
                    null,
                    (bool success, string text, string response_cookie) => {
                            if (!success) {
                                ssMessage = string.Format ("get token failed");
                            }
                        }
                );

                StartCaptureAndUploadWithToken(tokenRequest, uploadRequest);
            } else {

                StartCaptureAndUpload(uploadRequest);
            }
        }
    }

    private void StartUpload(DevCapRequest request, Texture2D image)
    {
        if (request == null) { return; }

        if (isUploading)
        {
            // A concurrent upload is rejected through its callback rather than queued.
            SafeCallback(request, false, ErrorMessage.UploadingNow);
            return;
        }

        StartCoroutine(UploadRoutine(request, image));
    }

    private void StartCaptureAndUpload(DevCapRequest request)
    {
        if (request == null) { return; }

        if (isCapturing)
        {
            // isCapturing is set in the coroutine's first step, which runs inside StartCoroutine,
            // so a second call in the same frame is already rejected.
            SafeCallback(request, false, ErrorMessage.CapturingNow);
            return;
        }

        StartCoroutine(CaptureAndUploadRoutine(request));
    }

    private void StartCaptureAndUploadWithToken(DevCapRequest tokenRequest, DevCapRequest uploadRequest)
    {
        if (tokenRequest == null || uploadRequest == null) { return; }

        if (isCapturing)
        {
            // The rejection goes to the upload request; the token request's callback is not
            // called.
            SafeCallback(uploadRequest, false, ErrorMessage.CapturingNow);
            return;
        }

        StartCoroutine(CaptureAndUploadWithTokenRoutine(tokenRequest, uploadRequest));
    }

    private System.Collections.IEnumerator CaptureAndUploadRoutine(DevCapRequest request)
    {
        isCapturing = true;

        // Waiting for end of frame lets rendering finish, so ReadPixels copies the complete frame.
        yield return new WaitForEndOfFrame();

        {
            int width = Screen.width;
            int height = Screen.height;
            // The texture matches the current screen, e.g. 1080 by 1920, in RGB24 with no mipmaps.
            var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            {
                tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
                tex.Apply();
                {
                    // The texture is destroyed only after the upload routine has finished with it.
                    yield return StartCoroutine(UploadRoutine(request, tex));
                }
                DestroyImmediate(tex);
            }
        }
        // isCapturing is cleared only here, after the upload has ended.
        isCapturing = false;
    }

    private System.Collections.IEnumerator CaptureAndUploadWithTokenRoutine(DevCapRequest tokenRequest, DevCapRequest uploadRequest)
    {
        isCapturing = true;

        {
            yield return new WaitForEndOfFrame();

            int width = Screen.width;
            int height = Screen.height;
            var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            {
                tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
                tex.Apply();
                {
                    string cookie = string.Empty;
                    // Appends a handler that stores the token in the static field and the cookie
                    // in this local; += keeps the callback set up in Update.
                    tokenRequest.endCallback += (bool success, string text, string response_cookie) => {
                        if (success) {
                            token = text;
                            cookie = response_cookie;
                        }
                    };
                    // The token request runs to completion before the upload, so token and cookie
                    // are final when read next.
                    yield return StartCoroutine(RequestTokenRoutine(tokenRequest));

                    // If the fetch failed, token keeps its earlier static value (null if never
                    // fetched) and cookie stays empty.
                    uploadRequest.token = token;
                    uploadRequest.cookie = cookie;

                    yield return StartCoroutine(UploadRoutine(uploadRequest, tex));
                }
                DestroyImmediate(tex);
            }
        }
        isCapturing = false;
    }

    private System.Collections.IEnumerator UploadRoutine(DevCapRequest request, Texture2D image)
    {
        if (request == null) { yield break; }

        // Because && binds tighter than ||, the image is rejected when it is null or when both
        // width and height are zero.
        if (image == null || image.width == 0 && image.height == 0)
        {
            SafeCallback(request, false, ErrorMessage.ImageInvalid);
            yield break;
        }

        isUploading = true;

        {
            float startTime = Time.realtimeSinceStartup;

            WWW www = null;

            try
            {
                var headers = new Dictionary<string, string>();
                if (requireToken) {
                    // With tokens on, the upload repeats the token response's cookie and names
                    // DefaultUploadURL as Referer.
                    headers["Cookie"] = request.cookie;
                    headers["Referer"] = DevCapProject.DefaultUploadURL;
                }
                WWWForm form = CreateWWWForm(image, request);
                // Any exception while building the form or the WWW is reported as ExceptionOccured
                // plus the exception's message.
                www = new WWW(request.url, form.data, CreateWWWHeaders(form.headers, headers));
            }
            catch (System.Exception e)
            {
                string message = ErrorMessage.ExceptionOccured + ((e != null) ? ("\n" + e.Message) : string.Empty);
                SafeCallback(request, false, message);
                if (www != null) { www.Dispose(); }
                isUploading = false;
                yield break;
            }

            while (www == null || !www.isDone)
            {
                // Polls once a frame; once 10 seconds of real time have passed since the start,
                // the WWW is disposed and UploadTimeOut is reported. realtimeSinceStartup ignores
                // timeScale.
                if (Time.realtimeSinceStartup - startTime > 10f)
                {
                    SafeCallback(request, false, ErrorMessage.UploadTimeOut);
                    if (www != null) { www.Dispose(); }
                    isUploading = false;
                    yield break;
                }
                yield return null;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                SafeCallback(request, false, www.error);
            }
            else
            {
                SafeCallback(request, true, www.text);
            }

            www.Dispose();
        }

        // isUploading is cleared on every exit after being set: exception, timeout or completion.
        isUploading = false;
    }

    private System.Collections.IEnumerator RequestTokenRoutine(DevCapRequest request)
    {
        if (request == null) { yield break; }

        {
            float startTime = Time.realtimeSinceStartup;

            WWW www = null;

            try
            {
                // A plain GET to request.url, with no extra headers.
                www = new WWW(request.url);
            }
            catch (System.Exception e)
            {
                string message = ErrorMessage.ExceptionOccured + ((e != null) ? ("\n" + e.Message) : string.Empty);
                SafeCallback(request, false, message);
                if (www != null) { www.Dispose(); }
                yield break;
            }

            while (www == null || !www.isDone)
            {
                // Uses uploadLimitTime rather than a fixed value.
                if (Time.realtimeSinceStartup - startTime > uploadLimitTime)
                {
                    SafeCallback(request, false, ErrorMessage.UploadTimeOut);
                    if (www != null) { www.Dispose(); }
                    yield break;
                }
                yield return null;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                SafeCallback(request, false, www.error);
            }
            else
            {
                // On success the body is passed as the token text, and the Set-Cookie value as the
                // cookie.
                SafeCallback(request, true, www.text, GetResponseToCookie(www.responseHeaders));
            }

            www.Dispose();
        }
    }

    private bool IsCaptureTriggerOn()
    {
        if (isCapturing || isUploading)
        {
            // Being busy resets the count, so shaking during an upload does not carry over.
            shakeFrameCount = 0;
            return false;
        }

        // Input.acceleration is in units of g, so this requires more than 2.5 g.
        if (Input.acceleration.magnitude > 2.5f)
        {
            ++shakeFrameCount;
            // Fires on the fifth consecutive strong frame: counts 1 to 4 pass, 5 > 4 fires and
            // resets, and any frame at or below 2.5 g starts over.
            if (shakeFrameCount > 4)
            {
                shakeFrameCount = 0;
                return true;
            }
        }
        else
        {
            shakeFrameCount = 0;
        }

        return false;
    }

}

} // DevCap
