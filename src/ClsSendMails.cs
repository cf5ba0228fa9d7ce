using System;
using System.Net;
using System.Net.Mail;
using System.ComponentModel;
using System.Text;
using System.Web;

/// <summary>
/// 发送电子邮件
/// </summary>
public class ClsSendMails
{
    public ClsSendMails()
    {

    }

    /// <summary>
    /// 发送电子邮件
    /// </summary>
    /// <param name="strFrom">发送方的邮件地址</param>
    /// <param name="strTo">接收方的邮件地址</param>
    /// <param name="strHost">SMTP服务器</param>
    /// <param name="user">SMTP用户名</param>
    /// <param name="userPwd">SMTP密码</param>
    /// <param name="vEMailTile">发送邮件的标题</param>
    /// <param name="vEMailContent">发送邮件的正文</param>
    /// <param name="vAsync">0为同步发送 1为异步发送</param>    
    public bool SendMails(string strFrom, string strTo, string strHost, string user, string userPwd, string vEMailTile, string vEMailContent, string vAsync)
    {
        // Any failure, including a bad address, connection error or timeout on a synchronous send,
        // gives false with no detail.
        try
        {
            MailMessage mail = new MailMessage();
            mail.Subject = vEMailTile;
            mail.SubjectEncoding = System.Text.Encoding.UTF8;
            // The body goes only into an HTML alternate view, with a null encoding, so Body stays
            // empty and BodyEncoding does not apply to this view.
            mail.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(vEMailContent, null, "text/html"));
            mail.BodyEncoding = System.Text.Encoding.UTF8;
            mail.IsBodyHtml = true;
            mail.From = new MailAddress(strFrom);
            MailAddress ToAddress = new MailAddress(strTo);
            mail.To.Add(ToAddress);
            SmtpClient sender = new SmtpClient();
            sender.Host = strHost;
            NetworkCredential user1 = new NetworkCredential();
            user1.UserName = user;
            user1.Password = userPwd;
            sender.Credentials = user1;
            sender.DeliveryMethod = SmtpDeliveryMethod.Network;
            // Timeout is in milliseconds (100 seconds) and affects only synchronous Send.
            sender.Timeout = 100000;
            // Any value other than "0" sends asynchronously.
            if (vAsync == "0")
            {
                sender.Send(mail);
                // Only the synchronous path disposes the message; with SendAsync the message must
                // stay alive until the send completes.
                mail.Dispose();                
            }
            else
            {
                // The site's application state goes with the send, so that a failure can be logged.
                object userState = HttpContext.Current == null ? null : HttpContext.Current.Application;
                sender.SendCompleted += new SendCompletedEventHandler(SendCompletedCallback);
                // True only means the send was started; errors are reported to the callback, which
                // logs them. A second SendAsync on the same client before completion throws.
                sender.SendAsync(mail, userState);
            }
                       
            return true;
        }
        catch(Exception)
        {
            return false;
        }
               
    }

    /// <summary>
    /// 发送电子邮件
    /// </summary>
    /// <param name="strFrom">发送方的邮件地址</param>
    /// <param name="strTo">接收方的邮件地址</param>
    /// <param name="strHost">SMTP服务器</param>
    /// <param name="user">SMTP用户名</param>
    /// <param name="userPwd">SMTP密码</param>
    /// <param name="vEMailTile">发送邮件的标题</param>
    /// <param name="vEMailContent">发送邮件的正文</param>
    /// <param name="vAsync">0为同步发送 1为异步发送</param>
    /// <param name="vErrMessage">返回出错信息</param>
    public bool SendMails(string strFrom, string strTo, string strHost, string user, string userPwd, string vEMailTile, string vEMailContent, string vAsync, out string vErrMessage)
    {
        try
        {
            vErrMessage = "";
            MailMessage msg = new MailMessage();
            msg.Subject = vEMailTile;
            msg.SubjectEncoding = System.Text.Encoding.UTF8;
            msg.Body = vEMailContent;
            msg.BodyEncoding = System.Text.Encoding.UTF8;
            msg.IsBodyHtml = true;
            msg.From = new MailAddress(strFrom);
            MailAddress ToAddress = new MailAddress(strTo);
            msg.To.Add(ToAddress);
            SmtpClient sender = new SmtpClient();
            sender.Host = strHost;
            NetworkCredential user1 = new NetworkCredential();
            user1.UserName = user;
            user1.Password = userPwd;
            sender.Credentials = user1;
            sender.DeliveryMethod = SmtpDeliveryMethod.Network;
            sender.Timeout = 100000;
            if (vAsync == "0")
            {
                sender.Send(msg);
            }
            else
            {
                // This user state is handed unchanged to SendCompletedCallback.
                object userState = HttpContext.Current == null ? null : HttpContext.Current.Application;
                sender.SendCompleted += new SendCompletedEventHandler(SendCompletedCallback);
                sender.SendAsync(msg, userState);
            }

            return true;
        }
        catch (Exception ex)
        {
            // Single quotes are replaced with spaces so the message can be placed inside a quoted
            // string.
            vErrMessage = ex.Message.ToString().Replace("'", " ");
            return false;
        }

    }

    /// <summary>
    /// 异步发送完成后需要调用的方法
    /// </summary>
    public static void SendCompletedCallback(object sender, AsyncCompletedEventArgs e)
    {
        // The site's application state, when the send came from a request.
        HttpApplicationState vApplication = e.UserState as HttpApplicationState;

        if (e.Cancelled)
        {
            
        }
        //发送失败写入错误日志
        if (e.Error != null && vApplication != null)
        {
            SystemLog.ErrorLogAdd(vApplication["MyDataPath"].ToString(), vApplication["TimeZone"].ToString(), "Error:SendMails-" + e.Error.Message);
        }
    }
}
