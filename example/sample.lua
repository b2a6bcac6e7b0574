#!/usr/bin/env lua
local greeting = "hello" -- a comment
function console.greet(name)
    print(greeting .. ", " .. name)
end
console.greet("world")
