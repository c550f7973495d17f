// Stand-in for the Android platform: empty placeholders for namespaces and types that the app
// names only in a using directive, so that the line compiles. None of them does anything.
namespace Android.Animation { public class ValueAnimator { } }
namespace Android.Content.PM { public class PackageInfo { } }
namespace Android.Hardware.Camera2.Params { public class OutputConfiguration { } }
namespace Android.Hardware.Usb { public class UsbRequest { } }
namespace Android.Icu.Text { public class Transliterator { } }
namespace Android.Media { public class MediaScannerConnection { } }
namespace Android.Opengl { public class GLES20 { } }
namespace Android.Renderscripts { public class ScriptGroup { } }
namespace Android.Text { public class TextUtils { } }
namespace Android.Views { public class GestureDetector { } }
namespace Android.Views.Animations { public class Animation { } }
namespace Java.Nio { public class ByteBuffer { } }
namespace Java.Security.Auth.X500 { public class X500Principal { } }
namespace Java.Text { public class Collator { } }
namespace Java.Util.Jar { public class Attributes { } }
