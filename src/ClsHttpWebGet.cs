/*
 * Sends HTTP GET and POST requests with HttpWebRequest and hands the response body or an error
 * message to delegates supplied by the caller. Each Open method first stores its two callbacks in
 * instance fields, and ReadCallback and ReadCallbackError read those fields later, so when one
 * instance starts overlapping requests, every response goes to the callbacks of the latest call.
 * The asynchronous methods return once the request is started, and ReadCallback delivers the body
 * on another thread, while OpenHttp_Get_Sync returns the body directly. Each failure, including an
 * exception thrown by the success callback, is turned into its message and passed to
 * ReadCallbackError.
 */
using System;
using System.Web;
using System.Web.UI;

using System.IO;
using System.Net;
using System.Text;

/// <summary>
/// ClsHttpWebGet 的摘要说明
/// </summary>
public class ClsHttpWebGet
{
    //http请求回调函数说明
    public delegate void RequestGetBack(string vGetHttpText);
    private RequestGetBack myRequestGetBack;
    //错误信息回调函数
    public delegate void RequestErrorBack(string vErrorInfo);
    private RequestErrorBack myRequestErrorBack;

    /// <summary>
    /// The value is in milliseconds, and HttpWebRequest applies it to the synchronous GetResponse
    /// and GetRequestStream calls.
    /// </summary>
    private int mTimeout = 1000;
    public int Timeout
    {
        get { return mTimeout; }
        set { mTimeout = value; }
    }

    //网站地址
    private string mWebUrl;
    public string WebUrl
    {
        get { return mWebUrl; }
        set { mWebUrl = value; }
    }

	public ClsHttpWebGet()
    {
    }

    //GET请求方式
    /// <summary>
    /// 请求一个http网站
    /// </summary>
    /// <param name="vWebUrl" >网址 </param>
    /// <param name="vRequestGetBack" >GET请求回调函数  </param>
    /// <param name="vRequestErrorBack" >错误信息回调函数 </param>
    public void OpenHttp_Get_Async(string vWebUrl, RequestGetBack vRequestGetBack, RequestErrorBack vRequestErrorBack)
    {
        try
        {
            //Get请求回调函数
            myRequestGetBack = vRequestGetBack;
            //错误信息回调函数 
            myRequestErrorBack = vRequestErrorBack;

            HttpWebRequest myReqquest = (HttpWebRequest)HttpWebRequest.Create(vWebUrl);
            myReqquest.Method = "GET";
            myReqquest.Timeout = mTimeout;
            myReqquest.KeepAlive = true;
            // The request itself is passed as the state object, which ReadCallback casts back from
            // AsyncState to finish the call.
            myReqquest.BeginGetResponse(this.ReadCallback, myReqquest);
        }
        catch (ArgumentNullException e)
        {
            ReadCallbackError(e.Message.ToString());
        }
        catch (UriFormatException e)
        {
            ReadCallbackError(e.Message.ToString());
        }
        catch (Exception e)
        {
            ReadCallbackError(e.Message.ToString());
        }
    }

    //--------------------------------------------------
    //POST请求
    /// <summary>
    /// POST请求成功后信息发送至到vRequestGetBack
    /// </summary>
    /// <param name="vWebUrl" ></param>
    /// <param name="vRequestGetBack"></param>
    /// <param name="vPostText" ></param>
    /// <param name="vRequestErrorBack"></param>
    public void OpenHttp_Post_Async(string vWebUrl, RequestGetBack vRequestGetBack, string vPostText, RequestErrorBack vRequestErrorBack)
    {
        try
        {
            //Get请求回调函数
            myRequestGetBack = vRequestGetBack;
            //错误信息回调函数 
            myRequestErrorBack = vRequestErrorBack;


            HttpWebRequest myReqquest = (HttpWebRequest)HttpWebRequest.Create(vWebUrl);
            myReqquest.Method = "POST";
            myReqquest.Timeout = mTimeout;

            // Set values for the request back
            // UTF-8, as the content type says.
            UTF8Encoding encoding = new UTF8Encoding();
            // ContentLength must be the byte count, not the string length: "ab中" is 3 characters
            // but 5 UTF-8 bytes.
            byte[] postData = encoding.GetBytes(vPostText);

            myReqquest.ContentType = "text/html;charset=utf-8";
            // This Headers.Add overload takes one "name: value" string and splits it at the colon.
            myReqquest.Headers.Add("X-Requested-With: XMLHttpReques");
            myReqquest.Headers.Add("Cookie: Html_v_54=da69;");
            myReqquest.ContentLength = postData.Length;

            // Get request stream
            Stream newStream = myReqquest.GetRequestStream();
            // Send the data.
            newStream.Write(postData, 0, postData.Length);
            // GetRequestStream and the body write run synchronously on the caller's thread, so
            // only the response is awaited asynchronously; closing the stream completes the body
            // before the response is requested.
            newStream.Close();

            myReqquest.BeginGetResponse(this.ReadCallback, myReqquest);


        }
        catch (ArgumentNullException e)
        {
            ReadCallbackError(e.Message.ToString());
        }
        catch (UriFormatException e)
        {
            ReadCallbackError(e.Message.ToString());
        }
        catch (Exception e)
        {
            ReadCallbackError(e.Message.ToString());
        }
    }

    public string OpenHttp_Get_Sync(string vWebUrl, RequestGetBack vRequestGetBack, RequestErrorBack vRequestErrorBack)
    {
        try
        {
            //Get请求回调函数
            myRequestGetBack = vRequestGetBack;
            //错误信息回调函数 
            myRequestErrorBack = vRequestErrorBack;

            HttpWebRequest myReqquest = (HttpWebRequest)HttpWebRequest.Create(vWebUrl);
            myReqquest.Method = "GET";
            myReqquest.Timeout = mTimeout;
            myReqquest.KeepAlive = true;


            // Blocks the calling thread until the response arrives or Timeout expires.
            WebResponse vWebResponse = myReqquest.GetResponse();
            long mStreamLen = vWebResponse.ContentLength;

            Stream mResStream = vWebResponse.GetResponseStream();
            Encoding encode = Encoding.GetEncoding("utf-8");
            // This path decodes the body as UTF-8.
            StreamReader mResStreamReader = new StreamReader(mResStream, encode);
            string vRequestResult = mResStreamReader.ReadToEnd();
            mResStreamReader.Close();

            return vRequestResult;
        }
        catch (Exception e)
        {
            ReadCallbackError(e.Message.ToString());
            // A failure and an empty body both return an empty string, and only the error callback
            // tells them apart; the stored success callback is not called on this path.
            return "";
        }
    }

    /// <summary>
    /// 请求回调函数
    /// </summary>
    /// <param name="asyc"></param>
    public void ReadCallback(IAsyncResult asyc)
    {
        try
        {
            //调用请求对象
            HttpWebRequest getReqquest = (HttpWebRequest)asyc.AsyncState;
            //接收请求的回调
            HttpWebResponse getResponse = (HttpWebResponse)getReqquest.EndGetResponse(asyc);

            string mContentEncoding = getResponse.ContentEncoding.ToString();

            string mCharacterSet = getResponse.CharacterSet.ToString();

            //获得请求网址的数据  
            Stream mResStream = getResponse.GetResponseStream();
            //读取数据
            Encoding encode = Encoding.GetEncoding("GB2312");
            StreamReader mResStreamReader = new StreamReader(mResStream, encode);
            string mStreamEncodeName = mResStreamReader.CurrentEncoding.EncodingName;
            string vRequestResult = mResStreamReader.ReadToEnd();

            mResStreamReader.Close();
            mResStreamReader.Dispose();
            mResStream.Close();
            mResStream.Dispose();
            getResponse.Close();

            // With no success callback stored, the body is dropped and the text "null" goes to the
            // error callback instead.
            if (myRequestGetBack == null)
            {
                ReadCallbackError("null");
            }
            else
            {
                // Runs inside the try, so an exception from the caller's callback also ends up in
                // the error callback.
                myRequestGetBack(vRequestResult);
            }
        }
        catch (Exception e)
        {
            ReadCallbackError(e.Message.ToString());
        }

    }

    /// <summary>
    /// 错误返回调用
    /// </summary>
    /// <param name="vErrorInfo"></param>
    public void ReadCallbackError(string vErrorInfo)
    {
        // Nothing to call when no error callback was given.
        if (myRequestErrorBack != null)
        {
            // Runs on the thread that hit the error: the caller's thread for setup failures, the
            // response thread for failures in ReadCallback.
            myRequestErrorBack(vErrorInfo);
        }
    }
}
