// Stand-in for the PreviewLabs package, which the menu only imports; nothing of it is used.
namespace PreviewLabs {
}
