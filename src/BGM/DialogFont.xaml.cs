namespace BGM
{
    using Calabash.Tools.Model.Storage;
    using CalabashFont;
    using CalabashIni;
    using CalabashTools;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public class DialogFont : Window, IComponentConnector
    {
        internal System.Windows.Controls.Button BackgroundColorButton;
        internal System.Windows.Shapes.Rectangle BackgroundColorRectangle;
        internal System.Windows.Controls.CheckBox BackgroundCheckBox;
        internal System.Windows.Controls.Slider BackgroundOpacitySlider;
        internal System.Windows.Controls.TextBlock BackgroundOpacityTextBlock;
        internal System.Windows.Controls.Button CancelButton;
        internal System.Windows.Controls.Button CloseButton;
        internal DialogFont DialogWindow;
        internal System.Windows.Controls.TextBox ExtendSizeHeightTextBox;
        internal System.Windows.Controls.TextBox ExtendSizeWidthTextBox;
        internal System.Windows.Controls.Button FontColorButton;
        internal System.Windows.Shapes.Rectangle FontColorRectangle;
        internal System.Windows.Controls.Button FontEditButton;
        internal System.Windows.Controls.TextBlock FontPreviewTextBlock;
        internal System.Windows.Controls.Image LogoImage;
        internal System.Windows.Controls.ComboBox AlignComboBox;
        internal System.Windows.Controls.TextBlock AlignTextBox;
        internal System.Windows.Controls.CheckBox WrapCheckBox;
        internal System.Windows.Controls.CheckBox ScrollModeCheckBox;

        internal System.Windows.Controls.Slider OutlineOpacitySlider;
        internal System.Windows.Controls.TextBlock OutlineOpacityTextBlock;
        internal System.Windows.Controls.Slider OutlineSizeSlider;
        internal System.Windows.Controls.TextBlock OutlineSizeTextBlock;
        internal System.Windows.Controls.CheckBox OuterCheckBox;
        internal System.Windows.Controls.Button OuterColorButton;
        internal System.Windows.Shapes.Rectangle OuterColorRectangle;
        internal System.Windows.Controls.ComboBox RandomColorComboBox;
        internal System.Windows.Controls.CheckBox RandomColorCheckBox;
        internal System.Windows.Controls.ComboBox RandomFrequenceComboBox;
        internal System.Windows.Controls.CheckBox UnderlineCheckBox;
        internal System.Windows.Controls.CheckBox UseTextExtentsCheckBox;
        internal System.Windows.Controls.TextBox SizeTextBox;
        internal System.Windows.Controls.Button SaveButton;
        internal System.Windows.Controls.ComboBox ScrollSpeedComboBox;
        public System.Windows.Controls.TextBlock TitleTextBlock;
        internal System.Windows.Controls.Slider TextOpacitySlider;
        internal System.Windows.Controls.TextBlock TextOpacityTextBlock;
        internal System.Windows.Controls.CheckBox VerticalCheckBox;
        internal System.Windows.Controls.WrapPanel UserScrollSpeedWrapPanel;
        internal System.Windows.Controls.TextBox UserScrollSpeedTextBox;
        internal Button ApplyButton;
        internal StackPanel TextExtentsStackPanel;
        private bool _contentLoaded;
        private FontSetting fontSetting;
        private IniFile ini;
        private WpfColor originalBackgroundColor;
        private WpfColor originalFontColor;
        private WpfColor originalOutlineColor;
        private WpfFont.WpfFontStyle originalWpfFont;
        private double originalFontSize;

        public DialogFont(string suffix, FontSetting fontSetting, IniFile ini, bool isObss = false)
        {
            this.InitializeComponent();
            this.fontSetting = fontSetting;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.ini = ini;
            LogoStorage logoStorage = LogoStorage.Instance();
            if (logoStorage.SystemIconSource != null && !string.Empty.Equals(logoStorage.SystemIconSource))
            {
                this.Icon = new BitmapImage(new Uri(logoStorage.SystemIconSource, UriKind.Absolute));
            }
            if (logoStorage.CustomIconSource != null && !string.Empty.Equals(logoStorage.CustomIconSource))
            {
                this.LogoImage.Source = new BitmapImage(new Uri(logoStorage.CustomIconSource, UriKind.Absolute));
            }

            if (isObss)
            {
                this.TextExtentsStackPanel.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.TextExtentsStackPanel.Visibility = Visibility.Visible;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.LoadSetting();
        }

        public void LoadSetting()
        {
            try
            {
                WpfFont.setTextBlockFont(this.FontPreviewTextBlock, this.fontSetting.wpfFont);
                this.FontColorRectangle.SetBinding(System.Windows.Shapes.Shape.FillProperty, new System.Windows.Data.Binding(".")
                {
                    Source = WpfColor.Convert2SolidColorBrush(this.fontSetting.fontColor.color)
                });
                this.BackgroundColorRectangle.SetBinding(System.Windows.Shapes.Shape.FillProperty, new System.Windows.Data.Binding(".")
                {
                    Source = WpfColor.Convert2SolidColorBrush(this.fontSetting.backgroundColor.color)
                });
                this.OuterColorRectangle.SetBinding(System.Windows.Shapes.Shape.FillProperty, new System.Windows.Data.Binding(".")
                {
                    Source = WpfColor.Convert2SolidColorBrush(this.fontSetting.outlineColor.color)
                });
                this.SizeTextBox.SetBinding(System.Windows.Controls.TextBox.TextProperty, new System.Windows.Data.Binding(".")
                {
                    Source = ((this.fontSetting.wpfFont.fontSize > 0.0) ? this.fontSetting.wpfFont.fontSize : 40.0)
                });
                this.TextOpacitySlider.SetBinding(System.Windows.Controls.Primitives.RangeBase.ValueProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.textOpacity
                });
                this.TextOpacityTextBlock.SetBinding(System.Windows.Controls.TextBlock.TextProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.textOpacity.ToString()
                });
                this.VerticalCheckBox.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.vertical
                });
                this.UnderlineCheckBox.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.underline
                });
                this.ScrollSpeedComboBox.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedIndexProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.scrollSpeed
                });
                this.UserScrollSpeedTextBox.SetBinding(System.Windows.Controls.TextBox.TextProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.userScrollSpeed
                });
                this.SetUserScrollSpeedTextBoxVisibility();
                this.RandomColorCheckBox.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.isRandomColor
                });
                this.RandomColorComboBox.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedIndexProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.randomColorStyle
                });
                this.RandomFrequenceComboBox.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedIndexProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.randomColorFrequence
                });
                this.BackgroundCheckBox.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.isBackgroundColor
                });
                this.BackgroundOpacitySlider.SetBinding(System.Windows.Controls.Primitives.RangeBase.ValueProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.backgroundOpacity
                });
                this.BackgroundOpacityTextBlock.SetBinding(System.Windows.Controls.TextBlock.TextProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.backgroundOpacity.ToString()
                });
                this.OuterCheckBox.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.useOutline
                });
                this.OutlineSizeSlider.SetBinding(System.Windows.Controls.Primitives.RangeBase.ValueProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.outlineSize
                });
                this.OutlineSizeTextBlock.SetBinding(System.Windows.Controls.TextBlock.TextProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.outlineSize.ToString()
                });
                this.OutlineOpacitySlider.SetBinding(System.Windows.Controls.Primitives.RangeBase.ValueProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.outlineOpacity
                });
                this.OutlineOpacityTextBlock.SetBinding(System.Windows.Controls.TextBlock.TextProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.outlineOpacity.ToString()
                });
                this.UseTextExtentsCheckBox.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.useTextExtents
                });
                this.ExtendSizeWidthTextBox.SetBinding(System.Windows.Controls.TextBox.TextProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.extendWidth.ToString()
                });
                this.ExtendSizeHeightTextBox.SetBinding(System.Windows.Controls.TextBox.TextProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.extendHeight.ToString()
                });
                this.WrapCheckBox.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.wrap
                });
                this.ScrollModeCheckBox.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.scrollMode
                });
                this.AlignComboBox.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedIndexProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.fontSetting.align
                });
                this.ScrollModeCheckBox.Visibility = (this.WrapCheckBox.IsChecked.Value ?Visibility.Visible :Visibility.Hidden);
                this.AlignComboBox.Visibility = (this.WrapCheckBox.IsChecked.Value ?Visibility.Visible :Visibility.Hidden);
                this.AlignTextBox.Visibility = (this.WrapCheckBox.IsChecked.Value ? Visibility.Visible : Visibility.Hidden);
            }
            catch (Exception exception)
            {
                Log.Write(exception, Log.LogType.ERROR);
            }
        }

        private void SetUserScrollSpeedTextBoxVisibility()
        {
            if (this.UserScrollSpeedTextBox != null)
            {
                this.UserScrollSpeedWrapPanel.SetBinding(VisibilityProperty, new Binding(".")
                {
                    Source = (this.ScrollSpeedComboBox.SelectedIndex == 4 ? Visibility.Visible : Visibility.Collapsed)
                });
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DragMove();
            }
            catch
            {
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.originalFontColor != null)
            {
                this.fontSetting.fontColor = this.originalFontColor;
            }
            if (this.originalBackgroundColor != null)
            {
                this.fontSetting.backgroundColor = this.originalBackgroundColor;
            }
            if (this.originalOutlineColor != null)
            {
                this.fontSetting.outlineColor = this.originalOutlineColor;
            }
            if (this.originalWpfFont != null)
            {
                this.originalWpfFont.fontSize = this.originalFontSize;
                this.fontSetting.wpfFont = this.originalWpfFont;
            }
            this.Close();
            this.ExitSystem();
        }

        private void ExitSystem()
        {
        }

        private void FontEditButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.FontDialog dialog = new System.Windows.Forms.FontDialog
                {
                    ShowEffects = false
                };
                if (this.fontSetting.wpfFont != null)
                {
                    if (this.originalWpfFont == null)
                    {
                        this.originalWpfFont = this.fontSetting.wpfFont;
                        this.originalFontSize = this.fontSetting.wpfFont.fontSize;
                    }
                    int result = 0;
                    int.TryParse(this.SizeTextBox.Text, out result);
                    if (result > 0)
                    {
                        this.fontSetting.wpfFont.fontSize = result;
                    }
                    WpfFont.Win32FontStyle win32FontStyle = WpfFont.Convert2Win32Font(this.fontSetting.wpfFont);
                    try
                    {
                        if (win32FontStyle.Family != null)
                        {
                            dialog.Font = new System.Drawing.Font(win32FontStyle.Family, win32FontStyle.Size, win32FontStyle.Style);
                        }
                    }
                    catch
                    {
                    }
                }
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    WpfFont.Win32FontStyle chosenFont = WpfFont.GetWin32Font(dialog);
                    this.fontSetting.wpfFont = WpfFont.Convert2WpfFont(chosenFont);
                    WpfFont.setTextBlockFont(this.FontPreviewTextBlock, this.fontSetting.wpfFont);
                    if (this.fontSetting.wpfFont.fontSize > 0.0)
                    {
                        this.SizeTextBox.Text = Math.Round(this.fontSetting.wpfFont.fontSize).ToString();
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Write(exception, Log.LogType.ERROR);
            }
        }

        private void FontColorButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WpfColor color = WpfColor.generateColorDialog(this.fontSetting.fontColor, this.FontColorRectangle);
                if (color != null)
                {
                    this.originalFontColor = this.originalFontColor ?? this.fontSetting.fontColor;
                    this.fontSetting.fontColor = color;
                }
            }
            catch (Exception exception)
            {
                Log.Write(exception, Log.LogType.ERROR);
            }
        }

        private void FontColorRectangle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.FontColorButton_Click(sender, e);
        }

        private void BackgroundColorButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WpfColor color = WpfColor.generateColorDialog(this.fontSetting.backgroundColor, this.BackgroundColorRectangle);
                if (color != null)
                {
                    this.originalBackgroundColor = this.originalBackgroundColor ?? this.fontSetting.backgroundColor;
                    this.fontSetting.backgroundColor = color;
                }
            }
            catch (Exception exception)
            {
                Log.Write(exception, Log.LogType.ERROR);
            }
        }

        private void BackgroundColorRectangle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.BackgroundColorButton_Click(null, null);
        }

        private void OuterColorButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WpfColor color = WpfColor.generateColorDialog(this.fontSetting.outlineColor, this.OuterColorRectangle);
                if (color != null)
                {
                    this.originalOutlineColor = this.originalOutlineColor ?? this.fontSetting.outlineColor;
                    this.fontSetting.outlineColor = color;
                }
            }
            catch (Exception exception)
            {
                Log.Write(exception, Log.LogType.ERROR);
            }
        }

        private void OuterColorRectangle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.OuterColorButton_Click(sender, e);
        }

        private void ApplyButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            int result = -1;
            int.TryParse(this.SizeTextBox.Text.Trim(), out result);
            if (result > 0)
            {
                this.fontSetting.wpfFont.fontSize = result;
            }
            this.fontSetting.textOpacity = (int)this.TextOpacitySlider.Value;
            this.fontSetting.vertical = this.VerticalCheckBox.IsChecked.Value;
            this.fontSetting.underline = this.UnderlineCheckBox.IsChecked.Value;
            this.fontSetting.scrollSpeed = this.ScrollSpeedComboBox.SelectedIndex;
            int userScrollSpeed = -1;
            if (int.TryParse(this.UserScrollSpeedTextBox.Text.Trim(), out userScrollSpeed) && userScrollSpeed >= 0)
            {
                this.fontSetting.userScrollSpeed = userScrollSpeed;
            }
            this.fontSetting.isRandomColor = this.RandomColorCheckBox.IsChecked.Value;
            this.fontSetting.randomColorStyle = this.RandomColorComboBox.SelectedIndex;
            this.fontSetting.randomColorFrequence = this.RandomFrequenceComboBox.SelectedIndex;
            this.fontSetting.isBackgroundColor = this.BackgroundCheckBox.IsChecked.Value;
            this.fontSetting.backgroundOpacity = (int)this.BackgroundOpacitySlider.Value;
            this.fontSetting.useOutline = this.OuterCheckBox.IsChecked.Value;
            this.fontSetting.outlineSize = (int)this.OutlineSizeSlider.Value;
            this.fontSetting.outlineOpacity = (int)this.OutlineOpacitySlider.Value;
            this.fontSetting.useTextExtents = this.UseTextExtentsCheckBox.IsChecked.Value;
            int extendWidth = -1;
            int extendHeight = -1;
            int.TryParse(this.ExtendSizeWidthTextBox.Text.Trim(), out extendWidth);
            int.TryParse(this.ExtendSizeHeightTextBox.Text.Trim(), out extendHeight);
            if (extendWidth > 0)
            {
                this.fontSetting.extendWidth = extendWidth;
            }
            if (extendHeight > 0)
            {
                this.fontSetting.extendHeight = extendHeight;
            }
            this.fontSetting.wrap = this.WrapCheckBox.IsChecked.Value;
            this.fontSetting.scrollMode = this.ScrollModeCheckBox.IsChecked.Value;
            this.fontSetting.align = this.AlignComboBox.SelectedIndex;
            this.fontSetting.Save(this.ini);
            this.Close();
        }

        private void TextOpacitySlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                this.TextOpacityTextBlock.SetBinding(System.Windows.Controls.TextBlock.TextProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.TextOpacitySlider.Value
                });
            }
            catch (Exception exception)
            {
                Log.Write(exception, Log.LogType.ERROR);
            }
        }

        private void BackgroundOpacitySlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                this.BackgroundOpacityTextBlock.SetBinding(System.Windows.Controls.TextBlock.TextProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.BackgroundOpacitySlider.Value
                });
            }
            catch (Exception exception)
            {
                Log.Write(exception, Log.LogType.ERROR);
            }
        }

        private void OutlineOpacitySlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                this.OutlineOpacityTextBlock.SetBinding(System.Windows.Controls.TextBlock.TextProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.OutlineOpacitySlider.Value
                });
            }
            catch (Exception exception)
            {
                Log.Write(exception, Log.LogType.ERROR);
            }
        }

        private void OutlineSizeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                this.OutlineSizeTextBlock.SetBinding(System.Windows.Controls.TextBlock.TextProperty, new System.Windows.Data.Binding(".")
                {
                    Source = this.OutlineSizeSlider.Value
                });
            }
            catch (Exception exception)
            {
                Log.Write(exception, Log.LogType.ERROR);
            }
        }

        private void ScrollSpeedComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SetUserScrollSpeedTextBoxVisibility();
        }

        private void SizeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void WrapCheckBox_Click(object sender, RoutedEventArgs e)
        {
            this.ScrollModeCheckBox.Visibility = (this.WrapCheckBox.IsChecked.Value ?Visibility.Visible :Visibility.Hidden);
            this.AlignComboBox.Visibility = (this.WrapCheckBox.IsChecked.Value ? Visibility.Visible : Visibility.Hidden);
            this.AlignTextBox.Visibility = (this.WrapCheckBox.IsChecked.Value ? Visibility.Visible : Visibility.Hidden);
        }

        private void NumberTextBox_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                string newdata = (string)e.DataObject.GetData(typeof(string));
                if (!isNumberic(newdata))
                {
                    e.CancelCommand();
                    return;
                }
            }
            else
            {
                e.CancelCommand();
                return;
            }
        }

        private void NumberTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
                return;
            }
        }

        private void NumberTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!isNumberic(e.Text))
            {
                e.Handled = true;
                return;
            }
            e.Handled = false;
            return;
        }

        public static bool isNumberic(string _string)
        {
            if (string.IsNullOrEmpty(_string))
            {
                return false;
            }
            foreach (char ch in _string)
            {
                if (!char.IsDigit(ch))
                {
                    return false;
                }
            }
            return true;
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            Uri resourceLocator = new Uri("/BGM;component/widget/dialogfont.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocator);
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.DialogWindow = (DialogFont)target;
                    this.DialogWindow.MouseLeftButtonDown += new MouseButtonEventHandler(this.Window_MouseLeftButtonDown);
                    this.DialogWindow.Loaded += new RoutedEventHandler(this.Window_Loaded);
                    return;

                case 2:
                    this.CloseButton = (System.Windows.Controls.Button)target;
                    this.CloseButton.Click += new RoutedEventHandler(this.CancelButton_Click);
                    return;

                case 3:
                    this.LogoImage = (System.Windows.Controls.Image)target;
                    return;

                case 4:
                    this.TitleTextBlock = (System.Windows.Controls.TextBlock)target;
                    return;

                case 5:
                    this.FontPreviewTextBlock = (System.Windows.Controls.TextBlock)target;
                    return;

                case 6:
                    this.FontEditButton = (System.Windows.Controls.Button)target;
                    this.FontEditButton.Click += new RoutedEventHandler(this.FontEditButton_Click);
                    return;

                case 7:
                    this.FontColorRectangle = (System.Windows.Shapes.Rectangle)target;
                    this.FontColorRectangle.MouseDown += new MouseButtonEventHandler(this.FontColorRectangle_MouseDown);
                    return;

                case 8:
                    this.FontColorButton = (System.Windows.Controls.Button)target;
                    this.FontColorButton.Click += new RoutedEventHandler(this.FontColorButton_Click);
                    return;

                case 9:
                    this.TextOpacitySlider = (System.Windows.Controls.Slider)target;
                    this.TextOpacitySlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(this.TextOpacitySlider_ValueChanged);
                    return;

                case 10:
                    this.TextOpacityTextBlock = (System.Windows.Controls.TextBlock)target;
                    return;

                case 11:
                    this.SizeTextBox = (System.Windows.Controls.TextBox)target;
                    this.SizeTextBox.LostFocus += new RoutedEventHandler(this.SizeTextBox_LostFocus);
                    this.SizeTextBox.PreviewTextInput += new TextCompositionEventHandler(this.NumberTextBox_PreviewTextInput);
                    return;

                case 12:
                    this.VerticalCheckBox = (System.Windows.Controls.CheckBox)target;
                    return;

                case 13:
                    this.UnderlineCheckBox = (System.Windows.Controls.CheckBox)target;
                    return;

                case 14:
                    this.RandomColorCheckBox = (System.Windows.Controls.CheckBox)target;
                    return;

                case 15:
                    this.RandomColorComboBox = (System.Windows.Controls.ComboBox)target;
                    return;

                case 16:
                    this.RandomFrequenceComboBox = (System.Windows.Controls.ComboBox)target;
                    return;

                case 17:
                    this.ScrollSpeedComboBox = (System.Windows.Controls.ComboBox)target;
                    this.ScrollSpeedComboBox.SelectionChanged += new SelectionChangedEventHandler(this.ScrollSpeedComboBox_SelectionChanged);
                    return;

                case 18:
                    this.UserScrollSpeedWrapPanel = (System.Windows.Controls.WrapPanel)target;
                    return;

                case 19:
                    this.UserScrollSpeedTextBox = (System.Windows.Controls.TextBox)target;
                    this.UserScrollSpeedTextBox.PreviewTextInput += new TextCompositionEventHandler(this.NumberTextBox_PreviewTextInput);
                    return;

                case 20:
                    this.BackgroundCheckBox = (System.Windows.Controls.CheckBox)target;
                    return;

                case 21:
                    this.BackgroundColorRectangle = (System.Windows.Shapes.Rectangle)target;
                    this.BackgroundColorRectangle.MouseDown += new MouseButtonEventHandler(this.BackgroundColorRectangle_MouseDown);
                    return;

                case 22:
                    this.BackgroundColorButton = (System.Windows.Controls.Button)target;
                    this.BackgroundColorButton.Click += new RoutedEventHandler(this.BackgroundColorButton_Click);
                    return;

                case 23:
                    this.BackgroundOpacitySlider = (System.Windows.Controls.Slider)target;
                    this.BackgroundOpacitySlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(this.BackgroundOpacitySlider_ValueChanged);
                    return;

                case 24:
                    this.BackgroundOpacityTextBlock = (System.Windows.Controls.TextBlock)target;
                    return;

                case 25:
                    this.OuterCheckBox = (System.Windows.Controls.CheckBox)target;
                    return;

                case 26:
                    this.OuterColorRectangle = (System.Windows.Shapes.Rectangle)target;
                    this.OuterColorRectangle.MouseDown += new MouseButtonEventHandler(this.OuterColorRectangle_MouseDown);
                    return;

                case 27:
                    this.OuterColorButton = (System.Windows.Controls.Button)target;
                    this.OuterColorButton.Click += new RoutedEventHandler(this.OuterColorButton_Click);
                    return;

                case 28:
                    this.OutlineOpacitySlider = (System.Windows.Controls.Slider)target;
                    this.OutlineOpacitySlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(this.OutlineOpacitySlider_ValueChanged);
                    return;

                case 29:
                    this.OutlineOpacityTextBlock = (System.Windows.Controls.TextBlock)target;
                    return;

                case 30:
                    this.OutlineSizeSlider = (System.Windows.Controls.Slider)target;
                    this.OutlineSizeSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(this.OutlineSizeSlider_ValueChanged);
                    return;

                case 31:
                    this.OutlineSizeTextBlock = (System.Windows.Controls.TextBlock)target;
                    return;

                case 32:
                    this.TextExtentsStackPanel = (System.Windows.Controls.StackPanel)target;
                    return;

                case 33:
                    this.UseTextExtentsCheckBox = (System.Windows.Controls.CheckBox)target;
                    return;

                case 34:
                    this.ExtendSizeWidthTextBox = (System.Windows.Controls.TextBox)target;
                    this.ExtendSizeWidthTextBox.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(this.NumberTextBox_Pasting));
                    this.ExtendSizeWidthTextBox.PreviewKeyDown += new KeyEventHandler(this.NumberTextBox_PreviewKeyDown);
                    this.ExtendSizeWidthTextBox.PreviewTextInput += new TextCompositionEventHandler(this.NumberTextBox_PreviewTextInput);
                    return;

                case 35:
                    this.ExtendSizeHeightTextBox = (System.Windows.Controls.TextBox)target;
                    this.ExtendSizeHeightTextBox.AddHandler(DataObject.PastingEvent, new DataObjectPastingEventHandler(this.NumberTextBox_Pasting));
                    this.ExtendSizeHeightTextBox.PreviewKeyDown += new KeyEventHandler(this.NumberTextBox_PreviewKeyDown);
                    this.ExtendSizeHeightTextBox.PreviewTextInput += new TextCompositionEventHandler(this.NumberTextBox_PreviewTextInput);
                    return;

                case 36:
                    this.WrapCheckBox = (System.Windows.Controls.CheckBox)target;
                    this.WrapCheckBox.Click += new RoutedEventHandler(this.WrapCheckBox_Click);
                    return;

                case 37:
                    this.ScrollModeCheckBox = (System.Windows.Controls.CheckBox)target;
                    return;

                case 38:
                    this.AlignTextBox = (System.Windows.Controls.TextBlock)target;
                    return;

                case 39:
                    this.AlignComboBox = (System.Windows.Controls.ComboBox)target;
                    return;

                case 40:
                    this.ApplyButton = (System.Windows.Controls.Button)target;
                    this.ApplyButton.Click += new RoutedEventHandler(this.ApplyButton_Click);
                    return;

                case 41:
                    this.SaveButton = (System.Windows.Controls.Button)target;
                    this.SaveButton.Click += new RoutedEventHandler(this.SaveButton_Click);
                    return;

                case 42:
                    this.CancelButton = (System.Windows.Controls.Button)target;
                    this.CancelButton.Click += new RoutedEventHandler(this.CancelButton_Click);
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
