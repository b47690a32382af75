/* Test fixture for WindowGeometryTests: Windows user32.dll's GetWindowRect and GetClientRect for
   one window from (150, 200) to (270, 280) on the screen, with a 100 x 60 client area. The csproj
   builds it into the test output folder, beside Uranium.dll, where Mono finds it; it is not
   installed, since 004 and 007 call other user32 functions. */
typedef struct { int left, top, right, bottom; } RECT;

int GetWindowRect(void *window, RECT *rect)
{
    rect->left = 150; rect->top = 200; rect->right = 270; rect->bottom = 280;
    return 1;
}

int GetClientRect(void *window, RECT *rect)
{
    rect->left = 0; rect->top = 0; rect->right = 100; rect->bottom = 60;
    return 1;
}
