namespace Velnetix.Ehc.Core.EhcAPI {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetEditModeResultCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        internal GetEditModeResultCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
}
