// Stand-in for the maker's CalabashDialogV2 library (not served by any registry): small WPF
// dialogs, built in code, that show the title, text and buttons they are given.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Calabash.Tools.Model.Storage;
using CalabashTools;

namespace CalabashDialogV2
{
    public class DialogBase : Window
    {
        private TextBlock titleText = new TextBlock();
        private TextBlock contentText = new TextBlock();
        private StackPanel buttons = new StackPanel();

        protected DialogBase()
        {
            Width = 360;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            LogoStorage logo = LogoStorage.Instance();
            if (!String.IsNullOrEmpty(logo.SystemIconSource))
            {
                Icon = new BitmapImage(new Uri(logo.SystemIconSource, UriKind.Absolute));
            }
            titleText.FontWeight = FontWeights.Bold;
            titleText.Margin = new Thickness(12);
            contentText.TextWrapping = TextWrapping.Wrap;
            contentText.Margin = new Thickness(12, 0, 12, 12);
            buttons.Orientation = Orientation.Horizontal;
            buttons.HorizontalAlignment = HorizontalAlignment.Right;
            buttons.Margin = new Thickness(12, 0, 12, 12);
            StackPanel panel = new StackPanel();
            panel.Children.Add(titleText);
            panel.Children.Add(contentText);
            panel.Children.Add(buttons);
            Content = panel;
        }

        protected void SetTitle(string title)
        {
            Title = title;
            titleText.Text = title;
        }

        protected void AddLine(string line)
        {
            contentText.Text += (contentText.Text.Length > 0 ? Environment.NewLine : "") + line;
        }

        /// <summary>
        /// A button that runs click, if any, then closes the dialog.
        /// </summary>
        protected void AddButton(string text, Action click)
        {
            Button button = new Button();
            button.Content = text;
            button.MinWidth = 72;
            button.Margin = new Thickness(8, 0, 0, 0);
            button.Click += delegate
            {
                if (click != null)
                {
                    click();
                }
                Close();
            };
            buttons.Children.Add(button);
        }
    }

    public class DialogError : DialogBase
    {
        public DialogError(int code, string text) : this(code, text, null)
        {
        }

        public DialogError(int code, string text, Exception exception)
        {
            SetTitle("错误");
            AddLine("错误代码: " + code);
            AddLine(text);
            if (exception != null)
            {
                AddLine(exception.Message);
                Log.Write(exception, Log.LogType.ERROR);
            }
            AddButton("确定", null);
        }
    }

    public class DialogQuestion : DialogBase
    {
        public enum DialogReturn
        {
            Cancel,
            OK
        }

        public DialogReturn returnValue = DialogReturn.Cancel;

        public DialogQuestion()
        {
            AddButton("确定", delegate { returnValue = DialogReturn.OK; });
            AddButton("取消", null);
        }

        public DialogQuestion DialogTitle(string title)
        {
            SetTitle(title);
            return this;
        }

        public DialogQuestion Question(string question)
        {
            AddLine(question);
            return this;
        }
    }

    public class DialogTip : DialogBase
    {
        public DialogTip()
        {
            AddButton("确定", null);
        }

        public DialogTip ReTitle(string title)
        {
            SetTitle(title);
            return this;
        }

        public DialogTip Tip(string tip)
        {
            AddLine(tip);
            return this;
        }
    }

    public class DialogUpdate : DialogBase
    {
        public enum DialogReturn
        {
            Cancel,
            Link,
            Exit
        }

        public DialogReturn ReturnValue = DialogReturn.Cancel;

        public DialogUpdate()
        {
            AddButton("下载", delegate { ReturnValue = DialogReturn.Link; });
            AddButton("退出", delegate { ReturnValue = DialogReturn.Exit; });
            AddButton("取消", null);
        }

        public DialogUpdate DialogTitle(string title)
        {
            SetTitle(title);
            return this;
        }

        public DialogUpdate UpdateContent(string content)
        {
            AddLine(content);
            return this;
        }

        public DialogUpdate URL(string url)
        {
            AddLine(url);
            return this;
        }
    }

    public class DialogAbout : DialogBase
    {
        public DialogAbout()
        {
            AddButton("确定", null);
        }

        public DialogAbout DialogTitle(string title)
        {
            SetTitle(title);
            return this;
        }

        public DialogAbout Adv(string adv)
        {
            AddLine(adv);
            return this;
        }

        public DialogAbout Version(string version)
        {
            AddLine("版本: " + version);
            return this;
        }

        public DialogAbout Date(string date)
        {
            AddLine("日期: " + date);
            return this;
        }

        public DialogAbout AuthSite(string site)
        {
            AddLine(site);
            return this;
        }

        public DialogAbout DormelorSite(string site)
        {
            AddLine(site);
            return this;
        }

        public DialogAbout QQ(string qq)
        {
            AddLine("QQ: " + qq);
            return this;
        }
    }
}
